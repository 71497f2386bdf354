/*
 * Plays the gameplay scene through Session commands and the game's static state to check the
 * three-second countdown and the timer display. It also covers pause and its buttons, checkpoint
 * deliveries and laps, and how a finish, a timeout or dropped packages end the level. Several
 * tests set static fields such as Timer_Script.timeLimit or GameFinish_Script.packageDropped
 * directly to force an ending, then read the stored outcome back through SettingsGame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameplayTests
{
	/// <summary>
	/// Parks the player at x 60 and z = 50 × checkpoint (checkpoint 2 sits at z 100), then waits
	/// 10.2 seconds so the stay just passes 10 seconds, and returns the output of that wait.
	/// </summary>
	static string Deliver(Session session, int checkpoint)
	{
		session.Run("move PlayerCar01 60 0.5 " + 50 * checkpoint);
		return session.Run("wait 10.2");
	}

	[Fact]
	public void RaceStartsAfterTheCountdownWithTheLevelAdvanced()
	{
		string first;
		var session = Open("GameplayScene", out first);
		Assert.Equal(1, SettingsGame.GetGameLevel());
		// At 2.9 seconds the countdown still runs, with no pause button and the cars at rest; the
		// next 0.2 seconds cross the 3-second start.
		string waiting = session.Run("wait 2.9");
		Assert.DoesNotContain("btnPause", waiting);
		Assert.Contains("text \"\"", waiting);
		Assert.Equal(0f, Obj("AICar0").rigidbody.velocity.z);
		string started = session.Run("wait 0.2");
		Assert.Contains("Audio: play once btnGameStart at volume 1", started);
		Assert.Contains("Audio: stop backgroundMusic\nAudio: play carMusic at volume 1", started);
		Assert.Contains("button btnPause", started);
		Assert.True(GameStart_Script.startGame);
	}

	[Fact]
	public void TimerCountsDownAndEndsTheLevel()
	{
		var session = Race();
		// One second in, the clock reads 2:28 or 2:29 in minutes:seconds:hundredths.
		Assert.Matches("text \"02:2[89]:\\d\\d\"", session.Run("wait 1"));
		Timer_Script.timeLimit = 0.11f;
		string output = session.Run("wait 0.2");
		Assert.Contains("[GameOverScene]", output);
		Assert.Contains("label gameOverText \"Time Over\"", output);
	}

	[Fact]
	public void TimerShowsMinutesSecondsAndHundredths()
	{
		var session = Race();
		Timer_Script.timeLimit = 75.456f;
		Assert.Contains("text \"01:15:43\"", session.Run(""));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumes()
	{
		var session = Race();
		string paused = session.Run("click btnPause");
		Assert.Contains("Audio: pause carMusic", paused);
		Assert.Contains("texture \"bgPause\"", paused);
		Assert.Contains("button btnResume", paused);
		Assert.Contains("button btnReplay", paused);
		Assert.Contains("button btnMenu", paused);
		// A time scale of 0 stops the physics, so the following one-second wait leaves the AI
		// car's z unchanged.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Obj("Minimap Camera").GetComponent<Camera>().enabled);
		float z = Obj("AICar0").transform.position.z;
		Assert.Contains("text \"\"", session.Run("wait 1"));
		Assert.Equal(z, Obj("AICar0").transform.position.z);

		string resumed = session.Run("click btnResume");
		Assert.Contains("Audio: play carMusic", resumed);
		Assert.Contains("button btnPause", resumed);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Obj("Back Camera").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void PauseReplayMenuAndBackStoreTheLevelOneLess()
	{
		// Opening gameplay raises the stored level, as the first test shows with level 1. Replay
		// expects level 5 again, while leaving to the menu stores 4, one below the level being
		// played.
		var session = Race(4);
		session.Run("click btnPause");
		string replay = Loaded(session, "click btnReplay");
		Assert.Contains("[GameplayScene]", replay);
		Assert.Equal(5, SettingsGame.GetGameLevel());
		session.Run("wait 3.1");
		session.Run("click btnPause");
		Assert.Contains("[MainMenuScene]", Loaded(session, "click btnMenu"));
		Assert.Equal(4, SettingsGame.GetGameLevel());
		Assert.False(PlayerCar_Script.disableControls);

		string first;
		// Reopens gameplay with GameLevel 4 stored before loading, then checks that Escape on the
		// pause screen leaves to the menu as btnMenu does, resetting the time scale and controls.
		session = Open("GameplayScene", out first, () => PlayerPrefs.SetInt("GameLevel", 4), true);
		session.Run("wait 3.1");
		session.Run("click btnPause");
		Assert.Contains("[MainMenuScene]", Loaded(session, "key Escape"));
		Assert.Equal(4, SettingsGame.GetGameLevel());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PlayerCar_Script.disableControls);
	}

	[Fact]
	public void DeliveriesAtEachCheckpointCompleteTheLevel()
	{
		var session = Race();
		Assert.True(Obj("LevelSpot1").activeInHierarchy);
		// Only one LevelSpot object exists; the checkpoints are the objects named 1, 2 and 3, and
		// at the start only 1 is active.
		Assert.Single(Host.Objects, g => g.name.StartsWith("LevelSpot"));
		Assert.Equal(new[] { true, false, false }, new[] { "1", "2", "3" }.Select(n => Obj(n).activeInHierarchy));
		// Another car staying in the checkpoint delivers nothing.
		var other = new GameObject("Other");
		// The box sits on a child, and its attachedRigidbody walks up to this body on Other, so
		// the box counts as a moving car inside the checkpoint.
		other.AddComponent<Rigidbody>();
		var body = new GameObject("Body");
		body.transform.parent = other.transform;
		body.AddComponent<BoxCollider>();
		other.transform.position = new Vector3(60, 0.5f, 50);
		session.Run("wait 10.2");
		Assert.Equal(0, player.currentCheckpoint);
		Object.Destroy(other);
		// Both the car's box and its FL_Collider are inside; the stay still takes 10 seconds.
		session.Run("move PlayerCar01 60 0.5 49");
		// After 9.5 seconds nothing is delivered yet; the extra 0.7 brings the stay to 10.2.
		session.Run("wait 9.5");
		Assert.Equal(0, player.currentCheckpoint);
		session.Run("wait 0.7");
		Assert.Equal(new[] { false, true, false }, new[] { "1", "2", "3" }.Select(n => Obj(n).activeInHierarchy));
		Assert.Equal(1, player.currentLap);
		Deliver(session, 2);
		string output = Deliver(session, 3);
		Assert.Contains("GameOverSpot its last spot name: 3", output);
		Assert.Contains("[GameOverScene]", output);
		Assert.Contains("label gameOverText \"Completed\"", output);
	}

	[Fact]
	public void CheckpointsSortByNumberAndWrapAround()
	{
		// Names are ordered as numbers, not as text; text order would put "10" before "2".
		var names = SortingGO_Script.SortArray(new[] { new GameObject("10"), new GameObject("2"), new GameObject("1") }).Select(g => g.name);
		Assert.Equal(new[] { "1", "2", "10" }, names);

		var session = Race();
		// With the last-spot flag cleared, a delivery at 3 wraps back to checkpoint 0 and spot 1
		// instead of ending the level, and the next delivery at 1 starts lap 2.
		Obj("3").GetComponent<GameOverSpot>().isLastSpot = false;
		for (int i = 1; i <= 3; i++) Deliver(session, i);
		Assert.Equal(0, player.currentCheckpoint);
		Assert.True(Obj("1").activeInHierarchy);
		Assert.Equal(1, player.currentLap);
		Deliver(session, 1);
		Assert.Equal(2, player.currentLap);
		Assert.Equal("GameplayScene", Host.SceneName);
	}

	[Fact]
	public void FinishStoresTheOutcomeAndScore()
	{
		var session = Race();
		session.Run("wait 2");
		string output = session.Run("move PlayerCar01 60 0.5 -50");
		Assert.Contains("GameFinish level completed", output);
		Assert.Contains("[GameOverScene]", output);
		// Outcome codes seen in these tests: 3 completed, 2 time over, 1 packages dropped.
		Assert.Equal(3, SettingsGame.GetGameOverState());
		// With timeLimit at 148, performance is (int)(75 + 148 / 150 × 25) = 99 and time remaining
		// is (int)(150 - 148) = 2.
		Assert.Equal((int)(75 + Timer_Script.timeLimit / 150 * 25), SettingsGame.GetThisLevelPerformance());
		Assert.Equal((int)(150 - Timer_Script.timeLimit), SettingsGame.GetThisLevelTimeRemaining());

		// Each hurdle hit takes a point off the hurdle share.
		session = Race();
		PlayerCar_Script.countHurdleCollision = 4;
		try { session.Run("move PlayerCar01 60 0.5 -50"); }
		finally { PlayerCar_Script.countHurdleCollision = 0; }
		Assert.Equal((int)(71 + Timer_Script.timeLimit / 150 * 25), SettingsGame.GetThisLevelPerformance());
	}

	[Fact]
	public void DroppedComesBeforeTimeOverAndScoresNothing()
	{
		var session = Race();
		// With dropped packages and an expired timer together, the level ends as dropped with
		// state 1 and performance 0; the timer alone gives state 2.
		GameFinish_Script.packageDropped = true;
		Timer_Script.timeLimit = -1;
		Assert.Contains("label gameOverText \"Packages Dropped\"", session.Run("wait 0.1"));
		Assert.Equal(1, SettingsGame.GetGameOverState());
		Assert.Equal(0, SettingsGame.GetThisLevelPerformance());

		session = Race();
		Timer_Script.timeLimit = -1;
		session.Run("wait 0.1");
		Assert.Equal(2, SettingsGame.GetGameOverState());
	}
}
