/*
 * Opens the menu and level-select scenes and checks that the four manager objects persist across
 * scene loads without copies. It also checks that settings sent to __GameSettings survive into a
 * new Session on the same file, and the digit rules of the stars record in ReadWriteFile. Other
 * tests cover the audio log from music and click-sound messages, the main menu's sound toggle,
 * quit and volume bar, and level-select paging, locking and loading. Expectations are read from
 * the text that Session.Run returns and from the output the Log helper captures.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// Manager objects that must live on across scene loads.
	/// </summary>
	static readonly string[] managers = { "__GameSettings", "__GameMusic", "__GameSound", "__GameReadWrite" };

	[Fact]
	public void KeptManagersLiveAcrossSceneLoadsAndTheSceneCopiesGo()
	{
		string first;
		var session = Open("MainMenuScene", out first);
		var kept = managers.Select(GameObject.Find).ToArray();
		string output = session.Run("click btnPlay");
		Assert.Contains("[SelectLevelScene]", output);
		Assert.Contains("DELETE SG", output);
		// The same instance and the only object by that name, so the copies that come with the
		// newly loaded scene must be gone.
		foreach (var manager in kept) Assert.Same(manager, Host.Objects.Single(g => g.name == manager.name));
	}

	[Fact]
	public void SettingsAreStoredAndReadBackInTheNextRun()
	{
		string file = Path.GetTempFileName(), first;
		var session = new Session("MainMenuScene", file);
		session.Run("");
		session.Run("click btnSound");
		// Message names alternate with their arguments, and the loop sends them in pairs; the
		// expected list below reads them back in the same order. SetWhichScene is sent the int 2
		// but read back as the float 2f.
		var values = new object[] { "SetSoundVolume", 0.3f, "SetMusicVolume", 0.4f, "SetTicticVolume", 0.6f, "SetGameLevel", 7,
			"SetGameLevelsUnlocked", 8, "SetSelectedCarNum", 2, "SetGameOverState", 3, "SetThisLevelPerformance", 70,
			"SetThisLevelTimeRemaining", 42, "SetThisLevelStars", 3, "SetWhichScene", 2 };
		for (int i = 0; i < values.Length; i += 2) Send("__GameSettings", (string)values[i], values[i + 1]);
		SettingsGame.SetGameStarsValues("1203");
		// After quit, a new Session on the same file must read the stored settings, and sound
		// stays off because btnSound was clicked once.
		session.Run("quit");

		first = new Session("MainMenuScene", file).Run("");
		File.Delete(file);
		Assert.Contains("toggle btnSound \"\" off", first);
		Assert.DoesNotContain("Audio: play", first);
		Assert.False(SettingsGame.GetIsSound());
		Assert.Equal(new object[] { 0.3f, 0.4f, 0.6f, 7, 8, 2, 3, 70, 42, 3, "1203", 2f },
			new object[] { SettingsGame.GetSoundVolume(), SettingsGame.GetMusicVolume(), SettingsGame.GetTicticVolume(), SettingsGame.GetGameLevel(),
				SettingsGame.GetGameLevelsUnlocked(), SettingsGame.GetSelectedCarNum(), SettingsGame.GetGameOverState(), SettingsGame.GetThisLevelPerformance(),
				SettingsGame.GetThisLevelTimeRemaining(), SettingsGame.GetThisLevelStars(), SettingsGame.GetGameStarsValues(), SettingsGame.GetWhichScene() });
	}

	[Fact]
	public void StarsRecordUnlocksAddsAndReads()
	{
		string first;
		Open("MainMenuScene", out first);
		SettingsGame.SetGameStarsValues("21");
		ReadWriteFile.NewlyUnlockedLineNumber(3);
		ReadWriteFile.AddOneToLineNumber(1);
		Assert.Equal("310", SettingsGame.GetGameStarsValues());
		Assert.Equal(1, ReadWriteFile.GetTextOfLineNumber(2));
	}

	[Fact]
	public void StarsRecordDigitRules()
	{
		string first;
		Open("MainMenuScene", out first);
		SettingsGame.SetGameStarsValues("19");
		ReadWriteFile.NewlyUnlockedLineNumber(2);
		Assert.Equal("19", SettingsGame.GetGameStarsValues());
		ReadWriteFile.AddOneToLineNumber(5);
		Assert.Equal("191", SettingsGame.GetGameStarsValues());
		ReadWriteFile.AddOneToLineNumber(2);
		Assert.Equal("1101", SettingsGame.GetGameStarsValues());
	}

	[Fact]
	public void MusicPlaysPausesSwitchesAndSkids()
	{
		string first;
		Open("MainMenuScene", out first);
		Assert.Contains("Audio: play backgroundMusic at volume 1", first);
		string log = Log(() =>
		{
			Send("__GameMusic", "StopBgMusic");
			Send("__GameMusic", "PlayBgMusic");
			Send("__GameMusic", "ChangeBgMusic", 2);
			Send("__GameMusic", "ChangeBgMusicVolume", 0.5f);
			Send("__GameMusic", "PlaySkidSound");
		});
		// Stop shows as a pause; switching to music 2 stops backgroundMusic and plays carMusic;
		// the skid plays once at volume 0.03.
		Assert.Equal("Audio: pause backgroundMusic|Audio: play backgroundMusic at volume 1|Audio: stop backgroundMusic|"
			+ "Audio: play carMusic at volume 1|Audio: play once skidMusic at volume 0.03|", log.Replace("\n", "|"));
		Assert.Equal(0.5f, Obj("__GameMusic").GetComponent<AudioSource>().volume);

		// With GameSoundIs stored as 0 before loading, play and change messages log nothing.
		Open("MainMenuScene", out first, () => PlayerPrefs.SetInt("GameSoundIs", 0));
		Assert.Equal("", Log(() => { Send("__GameMusic", "PlayBgMusic"); Send("__GameMusic", "ChangeBgMusic", 2); }));
	}

	[Fact]
	public void ButtonClickSounds()
	{
		string first;
		var session = Open("MainMenuScene", out first);
		Assert.Contains("Audio: play once btnClick at volume 1", session.Run("click btnPlay"));
	}

	[Fact]
	public void ClickVolumeDoublesUpToHalfAndSoundOffIsSilent()
	{
		string first;
		Open("MainMenuScene", out first);
		// The click volume follows the music volume: 0.3 is doubled to 0.6, 0.8 is kept, and 0
		// stays 0.
		Assert.Equal("Audio: play once btnClick at volume 0.6|Audio: play once btnClick at volume 0.8|Audio: play once btnClick at volume 0|",
			Log(() => { foreach (var volume in new[] { 0.3f, 0.8f, 0f }) { Send("__GameSettings", "SetMusicVolume", volume); Send("__GameSound", "BtnClickSoundPlay"); } }).Replace("\n", "|"));
		Send("__GameSettings", "SetIsSound", 0);
		Assert.Equal("", Log(() => { Send("__GameSound", "BtnClickSoundPlay"); Send("__GameSound", "BtnGameStartSoundPlay"); }));
	}

	[Fact]
	public void MainMenuSoundToggleQuitAndVolumeBar()
	{
		string first;
		var session = Open("MainMenuScene", out first, null, true, 890, 668);
		var bar = Obj("VolumeBar").transform;
		Assert.Equal(2f, bar.localScale.x, 2);
		Assert.Equal(2f, bar.localScale.y, 2);
		Assert.Equal(-204f, bar.localPosition.x, 0);
		Assert.Equal(-308f, bar.localPosition.y, 0);

		// Turning sound off pauses the music with no click sound, and turning it on plays both;
		// GameSoundIs goes to 0, then back to 1.
		string off = session.Run("click btnSound");
		Assert.Contains("Audio: pause backgroundMusic", off);
		Assert.DoesNotContain("btnClick", off);
		Assert.Contains("toggle btnSound \"\" off", off);
		Assert.Equal(0, PlayerPrefs.GetInt("GameSoundIs", 1));
		string on = session.Run("click btnSound");
		Assert.Contains("Audio: play backgroundMusic", on);
		Assert.Contains("Audio: play once btnClick", on);
		Assert.Equal(1, PlayerPrefs.GetInt("GameSoundIs", 0));

		Assert.Contains("quit", session.Run("click btnQuit"));
		Assert.True(session.Ended);
		// Escape on the main menu ends the session, as btnQuit does.
		session = Open("MainMenuScene", out first, null, true);
		session.Run("key Escape");
		Assert.True(session.Ended);
	}

	[Fact]
	public void LevelSelectStartsAnUnlockedLevelOnTheSecondPage()
	{
		string first;
		var session = Open("SelectLevelScene", out first, () => PlayerPrefs.SetInt("GameLevelsUnlocked", 16));
		string page2 = session.Run("click btnRightArrow");
		// A page holds 15 level buttons, so page 2 runs from 16 to 30; with 16 levels unlocked, 16
		// is open and 30 is locked.
		Assert.Contains("button btnLevelUnlock \"16\"", page2);
		Assert.Contains("button btnLevelLock \"30\"", page2);
		string output = Loaded(session, "click 16");
		Assert.Contains("[GameplayScene]", output);
		Assert.Contains("Time for this level: 120", output);
		Assert.Equal(16, SettingsGame.GetGameLevel());
	}

	[Fact]
	public void LevelSelectPagingLockedLevelsAndBack()
	{
		string first;
		var session = Open("SelectLevelScene", out first, () => PlayerPrefs.SetInt("GameLevelsUnlocked", 2));
		Assert.Equal(15, Host.Drawn.Count(d => d.style == "btnLevelUnlock" || d.style == "btnLevelLock"));
		Assert.Contains("button btnLevelUnlock \"2\"", first);
		Assert.Contains("button btnLevelLock \"3\"", first);
		// Clicking locked level 3 logs it as locked and stays on level select.
		string locked = session.Run("click 3");
		Assert.Contains("Load Level Number: 3  ---- Locked", locked);
		Assert.Contains("[SelectLevelScene]", locked);
		session.Run("click btnRightArrow");
		string page1 = session.Run("click btnLeftArrow");
		Assert.Contains("button btnLevelUnlock \"1\"", page1);
		Assert.DoesNotContain("\"16\"", page1);
		Assert.Contains("[MainMenuScene]", session.Run("click btnBack"));

		session = Open("SelectLevelScene", out first, null, true);
		// Escape on level select goes back to the main menu and pauses backgroundMusic on the way.
		string back = Loaded(session, "key Escape");
		Assert.Contains("Audio: pause backgroundMusic", back);
		Assert.Contains("[MainMenuScene]", back);
	}
}
