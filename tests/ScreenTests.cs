/*
 * Drives the menu scenes through text commands and checks what they print, draw and store. Each
 * test opens a fresh session with Open, whose action sets the PlayerPrefs a scene reads before its
 * first frame. It then asserts on each Run's output and on SettingsGame's getters, and a scene
 * change shows as its bracketed name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ScreenTests
{
	[Fact]
	public void LoadingStopsTheMusicAnimatesAndLoadsTheNextScene()
	{
		string first;
		var session = Open("SelectLevelScene", out first);
		session.Run("wait 2.32");
		string output = session.Run("click 1");
		Assert.Contains("Audio: pause backgroundMusic", output);
		Assert.Contains("[LoadingScene]", output);
		// Right after the click the sprite shows a quarter-size frame at offset (0.75, 0.50), and
		// half a second later it is back at (0.00, 0.00).
		Assert.Contains("offset (0.75, 0.50) scale (0.25, 0.25)", session.Run("show LoadingSprite"));
		session.Run("wait 0.5");
		Assert.Contains("offset (0.00, 0.00)", session.Run("show LoadingSprite"));
		// After 0.96 seconds in all the loading scene still holds, and the next empty step brings
		// in gameplay.
		Assert.Contains("[LoadingScene]", session.Run("wait 0.46"));
		Assert.Contains("[GameplayScene]", session.Run(""));

		session = Open("LoadingScene", out first, () => PlayerPrefs.SetInt("WhichScene", 2));
		Assert.Contains("[MainMenuScene]", session.Run("wait 1"));
	}

	[Fact]
	public void SettingsScreenSoundToggleAndBack()
	{
		string first;
		var session = Open("SettingsScene", out first);
		Assert.Contains("toggle btnSound \"\" on", first);
		string off = session.Run("click btnSound");
		Assert.Contains("Audio: pause backgroundMusic", off);
		Assert.False(SettingsGame.GetIsSound());
		Assert.Contains("[MainMenuScene]", session.Run("click btnBack"));

		session = Open("SettingsScene", out first, () => PlayerPrefs.SetInt("GameSoundIs", 0));
		Assert.Contains("toggle btnSound \"\" off", first);
		Assert.Contains("Audio: play backgroundMusic", session.Run("click btnSound"));
		Assert.True(SettingsGame.GetIsSound());
	}

	[Fact]
	public void MoreGamesListsRowsOpensTheLinkAndGoesBack()
	{
		string first;
		var session = Open("MoreGamesScene", out first);
		Assert.Contains("label label \"Truck Delivery\"", first);
		Assert.Contains("label label \"Race through the night\"", first);
		Assert.Equal(3, Host.Drawn.Count(d => d.text == "Download"));
		Assert.Contains("Open URL: https://example.com/games/truck-delivery", session.Run("click Download"));
		Assert.Contains("[MainMenuScene]", session.Run("click backButtonStyle"));
	}

	static float HeadingY() { return Host.Drawn.First(d => d.text == "Truck Delivery").rect.y; }

	[Fact]
	public void MoreGamesTouchScrollsFlingsAndSelectsRows()
	{
		string first;
		var session = Open("MoreGamesScene", out first);
		float top = HeadingY();
		session.Run("touch Began 100 380");
		// Moving the finger from y 380 to 360 shifts the list 20 pixels down in GUI coordinates,
		// where y grows downward.
		Assert.Contains("label label \"Truck Delivery\" at 112 120", session.Run("touch Moved 100 360 0 -20"));
		Assert.Equal(top + 20, HeadingY(), 1);
		// Releasing with a 10 pixel delta keeps the list moving 182.5 more pixels in the first
		// second and none in the next, so the fling has stopped.
		session.Run("touch Ended 100 350 0 -10");
		session.Run("wait 1");
		Assert.Equal(top + 20 + 182.5, HeadingY(), 1);
		session.Run("wait 1");
		Assert.Equal(top + 202.5, HeadingY(), 1);

		session = Open("MoreGamesScene", out first);
		// A touch that ends where it began selects the row under it: y 380 picks row 0 and y 25
		// picks row 2.
		session.Run("touch Began 100 380");
		Assert.Contains("Player selected row 0", session.Run("touch Ended 100 380"));
		session.Run("touch Began 100 25");
		Assert.Contains("Player selected row 2", session.Run("touch Ended 100 25"));
	}

	/// <summary>
	/// State 3 reads as completed and 2 as time over, and the 125 seconds left show as 02:05:00.
	/// </summary>
	static System.Action Result(int state, int level, int unlocked)
	{
		return () =>
		{
			PlayerPrefs.SetInt("GameOverState", state);
			PlayerPrefs.SetInt("GameLevel", level);
			PlayerPrefs.SetInt("GameLevelsUnlocked", unlocked);
			PlayerPrefs.SetInt("ThisLevelPerformance", 69);
			PlayerPrefs.SetInt("ThisLevelTimeRemaining", 125);
		};
	}

	[Fact]
	public void GameOverUnlocksTheNextLevelShowsTheResultAndGoesNext()
	{
		string first;
		var session = Open("GameOverScene", out first, Result(3, 1, 1));
		Assert.Contains("label gameOverText \"Completed\"", first);
		Assert.Contains("label gameOverText \"02:05:00\"", first);
		Assert.Contains("label gameOverText \"69 / 100\"", first);
		Assert.Equal(2, SettingsGame.GetGameLevelsUnlocked());
		Assert.Equal("00", SettingsGame.GetGameStarsValues());
		Assert.Contains("[GameplayScene]", Loaded(session, "click btnNext"));
		Assert.Equal(2, SettingsGame.GetGameLevel());
	}

	[Fact]
	public void GameOverUnlockRuleLevelBoundAndLoss()
	{
		string first;
		// The unlocked count stays put at the level 30 bound and when a level below it is
		// completed.
		Open("GameOverScene", out first, Result(3, 30, 30));
		Assert.Equal(30, SettingsGame.GetGameLevelsUnlocked());
		Open("GameOverScene", out first, Result(3, 2, 5));
		Assert.Equal(5, SettingsGame.GetGameLevelsUnlocked());
		Assert.Equal("0", SettingsGame.GetGameStarsValues());

		// A loss shows zero time and score whatever was stored, and it unlocks nothing.
		var session = Open("GameOverScene", out first, Result(2, 6, 6));
		Assert.Contains("label gameOverText \"Time Over\"", first);
		Assert.Contains("label gameOverText \"00:00:00\"", first);
		Assert.Contains("label gameOverText \"0 / 100\"", first);
		Assert.DoesNotContain("btnNext", first);
		Assert.Equal(6, SettingsGame.GetGameLevelsUnlocked());
		// The menu after losing level 6 stores level 5, while replay keeps 6 and clears the
		// game-over state.
		Assert.Contains("[MainMenuScene]", Loaded(session, "click btnMenu"));
		Assert.Equal(5, SettingsGame.GetGameLevel());

		session = Open("GameOverScene", out first, Result(2, 6, 6));
		Assert.Contains("[GameplayScene]", Loaded(session, "click btnReplay"));
		Assert.Equal(6, SettingsGame.GetGameLevel());
		Assert.Equal(0, SettingsGame.GetGameOverState());
	}
}
