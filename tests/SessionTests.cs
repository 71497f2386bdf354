/*
 * Checks that object names in commands may contain spaces and that an unreadable command only
 * prints a notice, leaving the session running and the race scene in place.
 */
using Xunit;
using static Play;

public class SessionTests
{
	[Fact]
	public void NamesWithSpacesAreReadAndSlipsOnlySaySo()
	{
		var session = Race();
		session.Run("move Back Camera 1 2 3");
		Assert.Contains("Back Camera: position (1.00, 2.00, 3.00)", session.Run("show Back Camera"));
		Assert.Contains("Main Camera: position (30.00,", session.Run("show Main Camera"));

		foreach (string slip in new[] { "move PlayerCar01", "wait x", "touch Began 1", "key Foo", "show", "click" })
			Assert.Contains("can't read that command", session.Run(slip));
		Assert.False(session.Ended);
		Assert.Contains("[GameplayScene]", session.Run(""));
	}
}
