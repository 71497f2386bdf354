using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the race after a countdown; AI cars, the timer and pause wait for startGame.
/// </summary>
[System.Serializable]
public class GameStart_Script : MonoBehaviour {
	[System.NonSerialized]
	public static bool startGame;
	
	/// <summary>
	/// Level select, pause and game over store the level one less than the level to play, so it is
	/// advanced here, before any other script reads it in Start.
	/// </summary>
	public virtual void Awake ()
	{
		startGame = false;
		GameObject.Find("__GameSettings").SendMessage("SetGameLevel", SettingsGame.GetGameLevel()+1);
	}
	
	public virtual IEnumerator Start ()
	{
		// A 3-second countdown, then the start sound, the car music and the race.
		yield return new WaitForSeconds(3f);
		GameObject.Find("__GameSound").SendMessage("BtnGameStartSoundPlay");
		GameObject.Find("__GameMusic").SendMessage("ChangeBgMusic", 2);
		startGame = true;
	}
}
