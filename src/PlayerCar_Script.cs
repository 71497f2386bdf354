using UnityEngine;

/// <summary>
/// The player's car; only the members that the other scripts use.
/// </summary>
[System.Serializable]
public class PlayerCar_Script : MonoBehaviour {
	
	// Set while the game is paused, which also hides the pause button.
	[System.NonSerialized]
	public static bool disableControls;
	// Hurdles hit in this level; GameFinish_Script takes each off the hurdle share of the score.
	[System.NonSerialized]
	public static int countHurdleCollision;
}
