/*
 * Drives the gameplay scene through Session commands such as move, wait and show, then reads
 * rigidbodies and transforms to check the AI cars. The tests cover driving, steering limits and
 * braking, switching route around a body ahead, and recovering from a stall. They also check that
 * contact pushes the player aside, that harder levels speed traffic up and that the cameras follow
 * the car.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class CarTests
{
	/// <summary>
	/// Local yaw of the car's first child as localEulerAngles returns it, wrapped into [0, 360)
	/// degrees.
	/// </summary>
	static float Steer(string car) { return Obj(car).transform.GetChild(0).localEulerAngles.y; }

	// The gameplay scene during its countdown, with the cars at rest.
	static Session Countdown()
	{
		string first;
		return Open("GameplayScene", out first);
	}

	[Fact]
	public void EveryAICarDrivesItsRouteOnceTheRaceStarts()
	{
		var session = Race();
		session.Run("wait 4.5");
		foreach (var car in Enumerable.Range(0, 6).Select(i => "AICar" + i))
		{
			Assert.True(Obj(car).rigidbody.velocity.z > 40, car);
			Assert.Equal(0f, Steer(car), 1);
		}
	}

	[Fact]
	public void SteeringIsClampedAndSharpFastTurnsBrake()
	{
		var session = Race();
		session.Run("move AICar2 -130 0.5 0");
		session.Run("wait 2");
		Assert.Matches("AICar2 FL_Wheel: position .* rotation \\(0.00, 25.00, 0.00\\)", session.Run("show AICar2 FL_Wheel"));
		Assert.InRange(Obj("AICar2").rigidbody.velocity.z, 9f, 11f);
		Assert.True(Obj("AICar3").rigidbody.velocity.z > 20);
	}

	[Fact]
	public void ABodyAheadSwitchesTheRoute()
	{
		var session = Countdown();
		session.Run("move AICar1 -60 0.5 20");
		session.Run("wait 3.2");
		// The expected steer is atan(6 / 40), about 8.53 degrees, with no decimal places of
		// tolerance.
		Assert.Equal(Mathf.Atan2(6, 40) * Mathf.Rad2Deg, Steer("AICar0"), 0);
	}

	[Fact]
	public void StalledCarTurnsBackToTheRoute()
	{
		var session = Countdown();
		Obj("AICar0").transform.rotation = Quaternion.Euler(0, 90, 0);
		session.Run("move AICar0 -60 0.5 40");
		string output = session.Run("wait 3.1");
		Assert.Contains("0-Reset: 1 - else", output);
		Assert.Equal(0f, Obj("AICar0").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ContactPushesThePlayerAside()
	{
		var session = Countdown();
		session.Run("move PlayerCar01 -60 0.5 -3");
		Assert.Equal(new Vector3(8, 0, 5), Obj("PlayerCar01").rigidbody.velocity);
		session = Countdown();
		session.Run("move PlayerCar01 -31 0.5 -3");
		Assert.Equal(new Vector3(-10, 0, 5), Obj("PlayerCar01").rigidbody.velocity);
	}

	[Fact]
	public void TrafficIsFasterOnHarderLevels()
	{
		Race(0).Run("wait 1");
		float easy = Obj("AICar4").rigidbody.velocity.z;
		Race(20).Run("wait 1");
		// The level-20 speed must be 1120/120, about 9.33 times the level-0 speed, to one decimal
		// place.
		Assert.Equal(easy * 1120 / 120, Obj("AICar4").rigidbody.velocity.z, 1);
	}

	[Fact]
	public void CamerasFollowAndLookAtTheCar()
	{
		var session = Race();
		session.Run("move PlayerCar01 30 10.5 50");
		var follow = Obj("Main Camera").transform;
		Assert.InRange(follow.position.y, 5.8f, 6f);
		session.Run("wait 3");
		Assert.Equal(30f, follow.position.x, 2);
		Assert.Equal(15.5f, follow.position.y, 1);
		Assert.Equal(40f, follow.position.z, 2);
		// The camera sits 5 units above (15.5 against 10.5) and 10 behind (40 against 50) the car,
		// so its pitch is atan2(5, 10), about 26.57 degrees.
		Assert.Equal(Mathf.Atan2(follow.position.y - 10.5f, 10) * Mathf.Rad2Deg, follow.eulerAngles.x, 1);
		Assert.Equal(Mathf.Atan2(49.5f, 50) * Mathf.Rad2Deg, Obj("Minimap Camera").transform.eulerAngles.x, 1);
	}
}
