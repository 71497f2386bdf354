/*
 * Counts how long the selected player car stays inside this delivery spot's trigger and raises a
 * shared static flag once 10 seconds of frame time have passed. The car is recognised by its
 * object name, which Start picks from the selected car number. NewFinishSpotValuesSet either ends
 * the game when this is the last spot, or rewinds the countdown and clears the flag for the next
 * delivery. Because the flag is static, all spots share one completion state.
 */
using UnityEngine;

[System.Serializable]
public class GameOverSpot : MonoBehaviour
{
public bool isLastSpot = false;
[System.NonSerialized]
public static bool packageDeliveryStayComplete   = false;
/// <summary>
/// Seconds still left to stay inside; it counts down from 10, and below 0 the delivery is complete.
/// </summary>
private float timeTaken;
private string carName;

public GameOverSpot() { timeTaken = 10f; }

public virtual void Start ()
{
	packageDeliveryStayComplete                   = false;
	timeTaken                                     = 10f;
	SetActiveCarName();
}

/// <summary>
/// The player car must stay inside the spot for 10 seconds of frame time before delivery counts;
/// matching uses the first child of the collider's root, and only that child's own collider counts.
/// </summary>
public virtual void OnTriggerStay (Collider collision)
{		
	if (collision.transform.root.GetChild(0) == collision.transform && collision.transform.name == carName && !packageDeliveryStayComplete)
	{
		timeTaken	-= Time.deltaTime;
		
		if( timeTaken<0 )
		{
			print("GOS Reached to finished ----------- ");
			packageDeliveryStayComplete               = true;
		}
	}
}

public virtual void OnTriggerEnter (Collider collision)
{
	if (collision.transform.root.GetChild(0) == collision.transform && collision.transform.name == carName && !packageDeliveryStayComplete)
	{
		print("GOS Reached to finished: "+ timeTaken);
		// Entering also subtracts one frame's time, with the same completion test as
		// OnTriggerStay.
		timeTaken	-= Time.deltaTime;
		
		if( timeTaken<0 )
		{
			print("GOS Reached to finished ----------- ");
			packageDeliveryStayComplete               = true;
		}
	}
}

public virtual void NewFinishSpotValuesSet ()
{	
	if( isLastSpot )
	{	
		print("GameOverSpot its last spot name: "+gameObject.name);
		GameFinish_Script.gameFinished            = true;
	}
	else
	{
		// Only this spot's countdown is rewound, but clearing the static flag affects every spot.
		timeTaken                                 = 10f;
		packageDeliveryStayComplete               = false;	
	}	
}

public virtual void SetActiveCarName ()
{
	// Car numbers 1 to 4 map to PlayerCar01 to PlayerCar04. Any other number leaves carName null,
	// so no collider name matches and this spot never counts.
	int activeCarNum = SettingsGame.GetSelectedCarNum()-1;
	
	if( activeCarNum == 0 )
		carName ="PlayerCar01";
	else if( activeCarNum == 1 )
		carName ="PlayerCar02";
	else if( activeCarNum == 2 )
		carName ="PlayerCar03";
	else if( activeCarNum == 3 )
		carName ="PlayerCar04";
	else
		print("------- GameOverSpot - Should not run");
}

}
