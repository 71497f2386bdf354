using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Same AI as AI_Script2 with the chains swapped. Route 1 follows WayPoint3, route 2 follows
/// WayPoint2, and both advance together.
/// </summary>
[System.Serializable]
public class AI_Script3 : MonoBehaviour
{
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	public GameObject PlayerCar;
	private string carName;
	public float wheelForce = 120.0f;
	private bool hasWheelContact;
	private float steerMaxAngle = 25.0f;
	private WayPoint3 activeWayPoint;
	private WayPoint2 activeWayPoint2;
	private Transform TempPosition;
	private bool gameFinished ;
	[System.NonSerialized]
	public static int carPosition;
	[System.NonSerialized]
	public static int position;
	private bool collion;
	private float _originalRotX;
	private float _originalRotZ;
	private bool onSecondRoute;
	private bool reset;
	private int path;
	private int route = 1;
	private bool slow;
	private float reverseTimer = 2.0f;
	private bool isReversed;
	private bool isAvailable;
	private float availabilityTimer = 5.0f;
	public Transform[] carContainer;
	[HideInInspector]
	public int layerMask = 256;
	private int time;
	private float timeCount;
	// Attach this script to a vehicle as an AI
	public virtual void  Start ()
	{
		int carPositioning =0;
		reverseTimer = 2.0f;
		availabilityTimer = 5.0f;
		
		SetActiveCarName();
		
		PlayerCar = GameObject.Find(carName);
		
        // A positive traffic speed for the level adds 500 force per unit. For example, a value of
        // 2 raises 120 to 1120.
        if (GameConstants.trafficSpeedArr[SettingsGame.GetGameLevel()] > 0)
            wheelForce += (500 * GameConstants.trafficSpeedArr[SettingsGame.GetGameLevel()]);//Traffic Speed add
		
		position = (int)carPositioning;
		activeWayPoint = WayPoint3.start;
		activeWayPoint2 = WayPoint2.start;
		// A low centre of mass in local space makes the car harder to tip over in corners.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0.1f, 0);
		GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
		// The forward (z) axis gets double inertia to resist roll. A mass of 1000 gives (1000,
		// 1000, 2000).
		GetComponent<Rigidbody>().inertiaTensor = new Vector3(1, 1, 2) * GetComponent<Rigidbody>().mass;
		_originalRotX = transform.rotation.x;
		_originalRotZ = transform.rotation.z;
	}
	
	//Arcade Racer: This will be how we access our waypoints from our Waypoint script in each waypoint prefab 
	//so that we can then navigate the AI vehicle to them....
	public virtual void UpdateWithTargetPosition (Vector3 target)
	{
		if (!gameFinished) {
			Vector3 localTarget;
			float targetAngle;
			
			//calling in the position of the waypoint so the vehicle can nav towards
			localTarget = transform.InverseTransformPoint(target);
			
			// Angle from straight ahead. A target 10 right and 10 ahead gives 45, clamped to 25.
			targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
			targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);
		
			//Arcade Racer: Steering the vehicle toward target waypoint
			frontLeftWheel.localEulerAngles = new Vector3(0, targetAngle, 0);
			frontRightWheel.localEulerAngles = new Vector3(0, targetAngle, 0);

			// Cleared every step so skid drag lasts at most one step.
			GetComponent<Rigidbody>().drag = 0;
		
			if (hasWheelContact) {
				GetComponent<Rigidbody>().AddRelativeForce(0, 0, wheelForce);
				
				//Arcade Racer: Simple Skidding method just to offer each ai another bonus to racing as part of the goal of this game
				//for the player to possibly win the race as a big underdog by any means necessary
				if (Mathf.Abs(targetAngle) > 18 && GetComponent<Rigidbody>().velocity.magnitude > 10) {
			 		GetComponent<Rigidbody>().drag = 4;
					
				}
			}
		
			Debug.DrawLine(transform.position, target);
		
			// Force needs a wheel contact reported after the previous physics step.
			hasWheelContact = false;
		}
	}
	
	public virtual void  FixedUpdate ()
	{
		//game not running
		if (!GameStart_Script.startGame) {
			// Whole seconds at start time. Starting at 5.7 stores 5, and at 9.2 timeCount is 3.2.
			time = (int)Time.time;
		}
		else
		{
			//game is running
			timeCount = Time.time - time - 1;
			Vector3 target;
			
			//Arcade Racer: heading towards the waypointball
			if (onSecondRoute == false)
			{
				target = activeWayPoint.CalculateTargetPosition(transform.position);
				route = 1;
			}
			else 
			{
				target = activeWayPoint2.CalculateTargetPosition(transform.position);
				route = 2;
			}
		
			UpdateWithTargetPosition(target);
			
			IsAvailableCheck();
		}
	}
	
	//Arcade Racer: Waypoints work by using this trigger event that whenever a vehicle is inside of it
	//it will then use this boolean to nav the next route basically via the activeWayPoint.
	//Why I chose the waypointball idea is because its a simple ball trigger so the vehicle enters into it
	//and then it nav's towards the next waypoint regardless of alignment via another script
	//The waypointball is just for the calculation of navigation via the ai script, NOT a physical waypoint,
	//just a calculator.
	public virtual void  OnTriggerEnter ( Collider triggerWaypoint  ){
		if (activeWayPoint.collider == triggerWaypoint && !gameFinished)
		{
			reset = true;
			activeWayPoint = activeWayPoint.next;
			activeWayPoint2 = activeWayPoint2.next;
			path = 0;
			
		}
		// Compares against the route-2 waypoint as it stands after the first check may have
		// advanced it.
		if(activeWayPoint2.collider == triggerWaypoint && !gameFinished)
		{
			reset = true;
			activeWayPoint = activeWayPoint.next;
			activeWayPoint2 = activeWayPoint2.next;
			path = 0;
		}
	}
	
    public virtual void Update() 
	{
		
		//Arcade Racer: A newer function that I created to improve the AI vehicles raceability in terms
		//of when I noticed issues with Sphereical Raycasting being odd and causing the AI to have
		//unusual movement towards a waypoint and there for I created this new method of checking
		//for a particular layer that is to cause the ai pathing to adjust depending on its enviroment
		//"The AI adjusting to the terrain" so then the AI car will behave in a more predicatable and realistic
		//movement towards its target/objective.....
		Vector3 fwd = new Vector3(transform.forward.x, transform.forward.y,transform.forward.z) * 40;
		
		RaycastHit hit;
		
		// Only layer 8 is tested, and only while path is 0. The first wheel that hits a "Body"
		// toggles the route once for each waypoint passed.
		if(Physics.Raycast(new Vector3(frontLeftWheel.transform.position.x, frontLeftWheel.transform.position.y + 0.6f, frontLeftWheel.transform.position.z), fwd, out hit, 40, layerMask)  && (hit.collider.gameObject).name == "Body" && path == 0)
		{
			if (onSecondRoute == true) {onSecondRoute = false;}
			else onSecondRoute = true;
			path = 1;
				
		}
		if(Physics.Raycast(new Vector3(frontRightWheel.transform.position.x, frontRightWheel.transform.position.y + 0.6f, frontRightWheel.transform.position.z), fwd, out hit, 40, layerMask) && (hit.collider.gameObject).name == "Body" && path == 0)
		{
			if (onSecondRoute == true) {onSecondRoute = false;}
			else onSecondRoute = true;
			path = 1;
		}
		
		//if the car is somehow backwards or not moving.....
		if(GetComponent<Rigidbody>().velocity.magnitude < 4)
		{
			// A new coroutine starts every slow frame. Only the first one after a waypoint turns the
			// car; it clears reset.
			StartCoroutine(ResetCar());
		}
	}
	
	//Arcade Racer: this will always be false because Arcade Racer dont operate under those game rules in Racing......
	public virtual bool IsAvailableCheck() {
		return false;
	}
	
	//Arcade Racer: All this does is reverse the wheelForce to put the vehicle
	// back into its proper course
	public virtual void ReverseTiming (){
		if (reverseTimer >= 0) {
			reverseTimer -= Time.deltaTime;
		}
		else {
			// Each call after the 2 second countdown runs out flips the force direction.
			wheelForce = -1 * wheelForce;
			
			//resets the timers
		    reverseTimer = 2.0f;
			availabilityTimer = 5.0f;
			isReversed = false;
		}
	}
	
	//Arcade Racer: checks whether any wheel touches the ground.....
	public virtual void OnCollisionStay ( Collision collision  ){
		foreach (ContactPoint contact in collision.contacts){
			if (contact.thisCollider.transform == frontLeftWheel){
				hasWheelContact = true;
			}
			if (contact.thisCollider.transform == frontRightWheel){
				hasWheelContact = true;
			}
			if (contact.thisCollider.transform == backLeftWheel){
				hasWheelContact = true;
			}
			if (contact.thisCollider.transform == backRightWheel){
				hasWheelContact = true;
			}
		}
	}
	
	//Arcade Racer: To propel the player off the ai courses
	public virtual void OnCollisionEnter ( Collision collision  ){



		if(collision.collider.name == "FL_Collider")
		{
			// World x decides the side. The player is pushed right at 8 or left at 10, and gains 5
			// forward.
			if (PlayerCar.rigidbody.position.x >= rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(8, 0, PlayerCar.rigidbody.velocity.z + 5);
			if (PlayerCar.rigidbody.position.x < rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(-10, 0, PlayerCar.rigidbody.velocity.z + 5);
		}
	}
	
	//Arcade Racer: after passing a waypoint, waits and then turns the car towards
	// its active waypoint....
	public virtual IEnumerator  ResetCar (){
		if(reset){
			// Cleared before the wait, so the coroutines started on the next slow frames do nothing.
			reset = false;
			// Distance is always measured to the route-1 (WayPoint3) waypoint.
			if(Vector3.Distance (transform.position, activeWayPoint.transform.position) < 10){
				yield return new WaitForSeconds(3);
			print ( "3-Reset: " + route + " - if" );
				
				// route is read after the wait, not when the coroutine started.
				if (route == 1)
				{
					rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation2(transform.position));
				}
				else 
				{
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation2(transform.position));
				}
			}
			
			else{
				yield return new WaitForSeconds(3);
				print ( "3-Reset: " + route + " - else" );
					 if (route == 1)
					 {
						 rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation(transform.position));
					 }
				else {
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation(transform.position));
				}
			}
		}
	}
	
	//Arcade Racer: simple method to get the car infront by checking the position of the other car and to then adjust accordingly
	//GetCarIn Beta - A test for a new method using local positions for cars
	public virtual void GetCarInfront (){
		float smallestDis = -1;
		Vector3 localTarget;
		foreach (Transform i in carContainer)
		{
			if (i != gameObject.transform)
			{
				localTarget = transform.InverseTransformPoint(i.position);
				// Only cars more than 1 unit ahead count. Drag set here is cleared by the next
				// UpdateWithTargetPosition.
				if (localTarget.x < 25 && localTarget.z > 1)
				{
					if (smallestDis == -1 || smallestDis > localTarget.z)
					{
						smallestDis = localTarget.z;
						rigidbody.drag = 0.23f;
					}
				}
			}
		}
	}
	
	public virtual void SetActiveCarName ()
	{
		// Car numbers 1 to 4 map to PlayerCar01 to PlayerCar04. Any other number leaves carName
		// unset.
		int selectedID = SettingsGame.GetSelectedCarNum()-1;
		if (selectedID == 0)
		{
			carName = "PlayerCar01";
		}
		else if (selectedID == 1)
		{
			carName = "PlayerCar02";
		}
		else if (selectedID == 2)
		{
			carName = "PlayerCar03";
		}
		else if (selectedID == 3)
		{
			carName = "PlayerCar04";
		}
		else
			print ("------- AI - Should not run");
	}
	
	public virtual void Main (){
	}
}
