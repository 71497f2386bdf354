/*
 * Treats the saved GameStarsValues string as a per-level star record with one digit character per
 * level, where line n means the nth character. Every helper is static and rereads the string
 * through SettingsGame, which persists it in PlayerPrefs. The MonoBehaviour part only keeps one
 * persistent copy and caches a SettingsGame reference. Unlocking a level appends a 0, and earning
 * a star rebuilds the string with one digit raised.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ReadWriteFile : MonoBehaviour
{
	private SettingsGame settingsGame;
	
	public virtual void Awake()
	{
		int tagCount = GameObject.FindGameObjectsWithTag("GameReadWrite").Length;
		if (tagCount == 2)
		{
			print("----------------------====== DELETE RWF ======-------------");
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			print("----------------------====== RWF ======-------------");
		}
	}
	
	public virtual void Start()
	{
		print("----------------------====== START RWF ======-------------");
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		InitializeValues();
	}
	
	public virtual void InitializeValues()
	{
		print("----------------------====== INITIALIZING RWF ======-------------");
		settingsGame = (SettingsGame)UnityEngine.Object.FindObjectOfType(typeof(SettingsGame));
	}
	
	/// <summary>
	/// lineNum is 1-based: with "203", lineNum 2 reads index 1 and returns 0; a lineNum of 0 or
	/// past the string length throws.
	/// </summary>
	public static int GetTextOfLineNumber(int lineNum)
	{
		string stringValue = SettingsGame.GetGameStarsValues();
		int value = UnityBuiltins.parseInt(stringValue[lineNum - 1].ToString());
		print("GetTextOfLineNumber - Return: " + value + " LineNum: " + lineNum + "  SavedData: " + stringValue);
		return value;
	}
	
	/// <summary>
	/// Always returns 1, matching the one-character-per-level layout; the stored string is read
	/// only for the log line.
	/// </summary>
	public static int GetTextLengthOfLineNumber(int lineNum)
	{
		string stringValue = SettingsGame.GetGameStarsValues();
		int result = 1;
		print("GetTextLengthOfLineNumber - Return: " + result + " LineNum: " + lineNum + "  SavedData: " + stringValue);
		return result;
	}
	
	public static string GetTextOfFile()
	{
		string gameStarsValues = SettingsGame.GetGameStarsValues();
		print("GetTextOfFile - SavedData: " + gameStarsValues);
		return gameStarsValues;
	}
	
	public static int GetLineCount()
	{
		string gameStarsValues = SettingsGame.GetGameStarsValues();
		print("GetLineCount - Length: " + gameStarsValues.Length + " SavedData: " + gameStarsValues);
		return gameStarsValues.Length;
	}
	
	public static void AddOneToLineNumber(int lineNum)
	{
		string gameStarsValues = SettingsGame.GetGameStarsValues();
		print("AddOneToLineNumber:Before - Length: " + gameStarsValues.Length + "  SavedData: " + SettingsGame.GetGameStarsValues());
		string text = string.Empty;
		// A level with no entry yet gets a single 1 appended whatever the gap, so "20" with
		// lineNum 3 becomes "201".
		if (gameStarsValues.Length < lineNum)
		{
			text = string.Format("{0}1", gameStarsValues);
		}
		else
		{
			// Rebuilds the string one character at a time, raising only the target digit: "203"
			// with lineNum 3 becomes "204".
			for (int i = 0; i < gameStarsValues.Length; i++)
			{
				if (i == lineNum - 1)
				{
					text = string.Format("{0}{1}", text, (GetTextOfLineNumber(lineNum) + 1).ToString());
				}
				else
				{
					text = string.Format("{0}{1}", text, GetTextOfLineNumber(i + 1));
				}
			}
		}
		SettingsGame.SetGameStarsValues(text);
		print("AddOneToLineNumber:After - Length: " + gameStarsValues.Length + "  NewString: " + text + "  SavedData: " + SettingsGame.GetGameStarsValues());
	}
	
	public static void NewlyUnlockedLineNumber(int lineNum)
	{
		string gameStarsValues = SettingsGame.GetGameStarsValues();
		print("NewlyUnlockedLineNumber:Before - Length: " + gameStarsValues.Length + "  SavedData: " + SettingsGame.GetGameStarsValues());
		string newString = gameStarsValues;
		// Appending only when the string is shorter leaves an existing entry and its stars intact;
		// the string is written back either way.
		if (gameStarsValues.Length < lineNum)
		{
			newString = string.Format("{0}0", gameStarsValues);
		}
		SettingsGame.SetGameStarsValues(newString);
		print("NewlyUnlockedLineNumber:After - Length: " + gameStarsValues.Length + "  NewString: " + newString + "  SavedData: " + SettingsGame.GetGameStarsValues());
	}
	
	public virtual void Main()
	{
	}
}
