/*
 * Holds the game's settings and progress in static fields backed by PlayerPrefs keys, so values
 * survive restarts and any script can reach them. Awake and Start keep one persistent copy and
 * load every field from storage. After that, each static getter rereads its key on every call and
 * refreshes the cached field, while each setter updates the field and writes the key. Most setters
 * are instance methods and need a SettingsGame object, but SetGameStarsValues and all the getters
 * are static.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SettingsGame : MonoBehaviour
{
	/// <summary>
	/// These fields mirror the last value read or written; the getters below read PlayerPrefs again
	/// rather than return them.
	/// </summary>
	[NonSerialized]
	internal static bool isSoundEnabled = true;
	[NonSerialized]
	internal static float soundVolume = 1f;
	[NonSerialized]
	internal static float musicVolume = 1f;
	[NonSerialized]
	internal static float ticticVolume = 1f;
	[NonSerialized]
	internal static int gameLevel = 1;
	[NonSerialized]
	internal static int gameLevelsUnlocked = 1;
	[NonSerialized]
	internal static int selectedCar = 1;
	[NonSerialized]
	internal static int gameOverState = 0;
	[NonSerialized]
	internal static int thisLevelPerformance = 0;
	[NonSerialized]
	internal static int thisLevelTimeRemaining = 0;
	[NonSerialized]
	internal static int thisLevelStars = 0;
	/// <summary>
	/// One digit per level, so "0" means one level on record with no stars.
	/// </summary>
	[NonSerialized]
	internal static string gameStarsValues = "0";
	[NonSerialized]
	public static bool gameRunningFirstTime = true;
	[NonSerialized]
	internal static int whichSceneToLoad = 0;

	public virtual void Awake()
	{
		int tagCount = GameObject.FindGameObjectsWithTag("GameSettings").Length;
		if (tagCount == 2)
		{
			print("----------------------====== DELETE SG ======-------------");
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			print("----------------------====== SG ======-------------");
		}
	}

	public virtual void Start()
	{
		print("----------------------====== START SG ======-------------");
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		InitializeValues();
	}

	public virtual void InitializeValues()
	{
		print("----------------------====== INITIALIZING SG ======-------------");
		// Stored as an int: 0 means off and any other value means on, with 1 as the default.
		isSoundEnabled = UnityEngine.PlayerPrefs.GetInt("GameSoundIs", 1) == 0 ? false : true;
		soundVolume = UnityEngine.PlayerPrefs.GetFloat("GameSoundVolume", 1f);
		// The fallback here is 0.5, while GetMusicVolume and GetMusicVolumePubic fall back to 1,
		// so before anything is saved the cached field and the getters can disagree.
		musicVolume = UnityEngine.PlayerPrefs.GetFloat("GameMusicVolume", 0.5f);
		ticticVolume = UnityEngine.PlayerPrefs.GetFloat("GameTicticVolume", 1f);
		// Falls back to 1 here, while GetGameLevel falls back to 0 when the key is missing.
		gameLevel = UnityEngine.PlayerPrefs.GetInt("GameLevel", 1);
		gameLevelsUnlocked = UnityEngine.PlayerPrefs.GetInt("GameLevelsUnlocked", 1);
		selectedCar = UnityEngine.PlayerPrefs.GetInt("CarSelected", 1);
		gameOverState = UnityEngine.PlayerPrefs.GetInt("GameOverState", 0);
		thisLevelPerformance = UnityEngine.PlayerPrefs.GetInt("ThisLevelPerformance", 0);
		thisLevelTimeRemaining = UnityEngine.PlayerPrefs.GetInt("ThisLevelTimeRemaining", 0);
		thisLevelStars = UnityEngine.PlayerPrefs.GetInt("ThisLevelStars", 0);
		gameStarsValues = UnityEngine.PlayerPrefs.GetString("GameStarsValues", "0");
		whichSceneToLoad = UnityEngine.PlayerPrefs.GetInt("WhichScene", 0);
	}

	public virtual void SetIsSound(int flag)
	{
		// Any non-zero flag enables sound, and the key stores the normalised value, so 5 is saved
		// as 1.
		isSoundEnabled = ((flag == 0) ? false : true);
		UnityEngine.PlayerPrefs.SetInt("GameSoundIs", !isSoundEnabled ? 0 : 1);
	}

	public static bool GetIsSound()
	{
		// Rereading on every call means a change written by SetIsSound is seen by the next caller
		// at once.
		isSoundEnabled = UnityEngine.PlayerPrefs.GetInt("GameSoundIs", 1) == 0 ? false : true;
		return isSoundEnabled;
	}

	public virtual void SetSoundVolume(float volume)
	{
		soundVolume = volume;
		UnityEngine.PlayerPrefs.SetFloat("GameSoundVolume", soundVolume);
	}

	public static float GetSoundVolume()
	{
		soundVolume = UnityEngine.PlayerPrefs.GetFloat("GameSoundVolume", 1f);
		return soundVolume;
	}

	public virtual void SetMusicVolume(float volume)
	{
		musicVolume = volume;
		UnityEngine.PlayerPrefs.SetFloat("GameMusicVolume", musicVolume);
	}

	public static float GetMusicVolume()
	{
		musicVolume = UnityEngine.PlayerPrefs.GetFloat("GameMusicVolume", 1f);
		return musicVolume;
	}

	/// <summary>
	/// Instance counterpart of GetMusicVolume with the same key and fallback, for callers holding
	/// an object reference.
	/// </summary>
	public virtual float GetMusicVolumePubic()
	{
		musicVolume = UnityEngine.PlayerPrefs.GetFloat("GameMusicVolume", 1f);
		return musicVolume;
	}

	public virtual void SetTicticVolume(float volume)
	{
		ticticVolume = volume;
		UnityEngine.PlayerPrefs.SetFloat("GameTicticVolume", ticticVolume);
	}

	public static float GetTicticVolume()
	{
		ticticVolume = UnityEngine.PlayerPrefs.GetFloat("GameTicticVolume", 1f);
		return ticticVolume;
	}

	public virtual void SetGameLevel(int level)
	{
		gameLevel = level;
		UnityEngine.PlayerPrefs.SetInt("GameLevel", gameLevel);
	}

	public static int GetGameLevel()
	{
		gameLevel = UnityEngine.PlayerPrefs.GetInt("GameLevel", 0);
		return gameLevel;
	}

	public virtual void SetGameLevelsUnlocked(int levelUnlock)
	{
		gameLevelsUnlocked = levelUnlock;
		UnityEngine.PlayerPrefs.SetInt("GameLevelsUnlocked", gameLevelsUnlocked);
	}

	public static int GetGameLevelsUnlocked()
	{
		gameLevelsUnlocked = UnityEngine.PlayerPrefs.GetInt("GameLevelsUnlocked", 1);
		return gameLevelsUnlocked;
	}

	public virtual void SetSelectedCarNum(int carNum)
	{
		selectedCar = carNum;
		UnityEngine.PlayerPrefs.SetInt("CarSelected", selectedCar);
	}

	public static int GetSelectedCarNum()
	{
		selectedCar = UnityEngine.PlayerPrefs.GetInt("CarSelected", 1);
		return selectedCar;
	}

	public virtual void SetGameOverState(int state)
	{
		gameOverState = state;
		UnityEngine.PlayerPrefs.SetInt("GameOverState", gameOverState);
	}

	public static int GetGameOverState()
	{
		gameOverState = UnityEngine.PlayerPrefs.GetInt("GameOverState", 0);
		return gameOverState;
	}

	public virtual void SetThisLevelPerformance(int score)
	{
		thisLevelPerformance = score;
		UnityEngine.PlayerPrefs.SetInt("ThisLevelPerformance", thisLevelPerformance);
	}

	public static int GetThisLevelPerformance()
	{
		thisLevelPerformance = UnityEngine.PlayerPrefs.GetInt("ThisLevelPerformance", 0);
		return thisLevelPerformance;
	}

	public virtual void SetThisLevelTimeRemaining(int timeR)
	{
		thisLevelTimeRemaining = timeR;
		UnityEngine.PlayerPrefs.SetInt("ThisLevelTimeRemaining", thisLevelTimeRemaining);
	}

	public static int GetThisLevelTimeRemaining()
	{
		thisLevelTimeRemaining = UnityEngine.PlayerPrefs.GetInt("ThisLevelTimeRemaining", 0);
		return thisLevelTimeRemaining;
	}

	public virtual void SetThisLevelStars(int stars)
	{
		thisLevelStars = stars;
		UnityEngine.PlayerPrefs.SetInt("ThisLevelStars", thisLevelStars);
	}

	public static int GetThisLevelStars()
	{
		thisLevelStars = UnityEngine.PlayerPrefs.GetInt("ThisLevelStars", 0);
		return thisLevelStars;
	}

	/// <summary>
	/// Static, unlike the other setters, so the static helpers in ReadWriteFile can call it without
	/// an instance.
	/// </summary>
	public static void SetGameStarsValues(string stars)
	{
		gameStarsValues = stars;
		UnityEngine.PlayerPrefs.SetString("GameStarsValues", gameStarsValues);
	}

	public static string GetGameStarsValues()
	{
		gameStarsValues = UnityEngine.PlayerPrefs.GetString("GameStarsValues", "0");
		return gameStarsValues;
	}

	public virtual void SetWhichScene(int scene)
	{
		whichSceneToLoad = scene;
		UnityEngine.PlayerPrefs.SetInt("WhichScene", scene);
	}

	/// <summary>
	/// The stored int is widened to float on return, so a saved scene 2 comes back as 2.0.
	/// </summary>
	public static float GetWhichScene()
	{
		whichSceneToLoad = UnityEngine.PlayerPrefs.GetInt("WhichScene", 0);
		return whichSceneToLoad;
	}

	public virtual void Main()
	{
	}
}
