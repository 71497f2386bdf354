/*
 * Ends a level once the static gameFinished flag is set, which can happen through this object's
 * trigger, through Timer_Script when time runs out, or through the last GameOverSpot. On the next
 * Update it freezes time and picks a game-over state: 1 for a dropped package, 2 for a negative
 * time limit, 3 otherwise. It sends that state to the "__GameSettings" object and loads
 * "GameOverScene". A completed level also gets a score built from the remaining time and the
 * hurdle collision count. Start clears both static flags, so a reloaded scene begins with them
 * false.
 */
using UnityEngine;

[System.Serializable]
public class GameFinish_Script : MonoBehaviour {
	[System.NonSerialized]
	public static bool packageDropped            = false;
	[System.NonSerialized]
	public static bool gameFinished              = false;
	
	public GameFinish_Script() {}
	
	public virtual void Start ()
	{
		packageDropped                             = false;
		gameFinished                               = false;
	}
	
	public virtual void Update ()
	{
		if ( gameFinished )
		{
			// With timeScale at 0, Time.deltaTime is 0, so Timer_Script stops subtracting and the
			// timeLimit used below no longer changes.
			Time.timeScale                           = 0;

			if( packageDropped )
			{
				print("GameFinish package dropped");
				GameObject.Find("__GameSettings").SendMessage("SetGameOverState", 1);
			}
			else if( Timer_Script.timeLimit < 0 )
			{
				// A time limit of exactly 0 is not below 0, so it falls through to the
				// completed-level branch.
				print("GameFinish time finished");
				GameObject.Find("__GameSettings").SendMessage("SetGameOverState", 2);
			}
			else
			{
				print("GameFinish level completed");
				GameObject.Find("__GameSettings").SendMessage("SetGameOverState", 3);
				CalculatePerformance();
				
			}

			Application.LoadLevel("GameOverScene");
			
		}
	}
	
	public virtual void OnTriggerEnter (Collider collision)
	{
		// No check is made of which collider entered: any object reaching this trigger ends the
		// game.
		print ("GameFinish triggered");
		gameFinished                               = true;
	}

	public virtual void CalculatePerformance ()
	{
		int MaxTime =GameConstants.timeArr[SettingsGame.GetGameLevel()];
		// Despite the message name below, the value sent is the time used. Example: MaxTime 120
		// and timeLimit 30.5 give (int)89.5 = 89.
		int timeTakenToFinish = (int)(MaxTime-Timer_Script.timeLimit);
		print("GameFinish_Script - TotalTime: "+MaxTime+"  Time: "+ Timer_Script.timeLimit);
		GameObject.Find("__GameSettings").SendMessage("SetThisLevelTimeRemaining", timeTakenToFinish);
		
		
		  float point;
		  point= 50f;
		  float point1;
		  // timeLimit is a float, so the division is not integer division. Example: 30.5 / 120 *
		  // 25 = 6.35 points. With 3 hurdle hits, point2 is 22, and the sum is 78.35 before
		  // conversion.
		  point1= Timer_Script.timeLimit/MaxTime*25;
		  float point2;
		  // Each hurdle hit takes one point off the hurdle share of 25, which stops at 0.
		  point2= Mathf.Max(0, 25-PlayerCar_Script.countHurdleCollision);
		 
		  print("Performance Package-50: "+point+"  Time-25: "+ point1 +"  HurdleCount-25: "+ PlayerCar_Script.countHurdleCollision);
		// The score is 50 plus the time points plus the hurdle points, converted to an integer.
		int score=UnityScript.Lang.UnityBuiltins.parseInt(point+point1+point2);

		GameObject.Find("__GameSettings").SendMessage("SetThisLevelPerformance", score);
	}
	
	
}
