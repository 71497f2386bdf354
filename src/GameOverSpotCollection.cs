/*
 * Keeps only the spot object for the current game level: it activates the array entry at the level
 * index, then destroys every entry that is still inactive.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverSpotCollection : MonoBehaviour {
	
	public GameOverSpotCollection() {}
	
	public GameObject[] startingPositionBackColliders;

	public virtual void Start ()
	{
		spotToLoad();
	}
	
	public virtual void spotToLoad ()
	{	
		// The level number is used directly as the index, so the array needs an entry for each
		// level, starting at index 0.
		GameObject levelSpot = startingPositionBackColliders[SettingsGame.GetGameLevel()];
		levelSpot.SetActive(true);
		DestroyOthers(startingPositionBackColliders);	
	}
	
	public virtual void DestroyOthers (GameObject[] goArr)
	{
		foreach ( GameObject go in goArr )
		{
			// Entries that were already active in the scene are kept as well as the chosen one.
			if( !go.active )
				Destroy(go);
		}
	}
	
}
