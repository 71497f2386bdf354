/*
 * Mirrors AI_Script4 with the chains swapped: route 1 follows WayPoint5 and route 2 follows
 * WayPoint4. FixedUpdate feeds the current chain's target into UpdateWithTargetPosition, which
 * steers the front wheels and applies wheelForce after a wheel contact. OnTriggerEnter advances
 * both chain pointers in step. Update can switch chains once per waypoint when a forward ray meets
 * a car body, and it starts ResetCar while speed is under 4.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI_Script5 : MonoBehaviour {

	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	public GameObject PlayerCar;
	private string carName;

	public float wheelForce = 120.0f;
	bool hasWheelContact = false;
	float steerMaxAngle = 25.0f;
	
	/// <summary>
	/// activeWayPoint walks the WayPoint5 chain (route 1) and activeWayPoint2 the WayPoint4 chain
	/// (route 2); every matching trigger advances both.
	/// </summary>
	WayPoint5 activeWayPoint;
	WayPoint4 activeWayPoint2;
	
	
	private Transform TempPosition;
	
	private bool gameFinished = false;
	
	/// <summary>
	/// Static, so shared by every AI_Script5 instance; each Start writes 0 to position.
	/// </summary>
	[System.NonSerialized]
	public static int carPosition;
	[System.NonSerialized]
	public static int position;
	
	bool collion = false;
	float _originalRotX=0f;
	float _originalRotZ=0f;
	
	private bool onSecondRoute=false;
	/// <summary>
	/// reset is armed by each waypoint trigger and consumed by the first ResetCar run that finds it
	/// set.
	/// </summary>
	private bool reset = false;
	private int path=0;
	private int route=1;
	private bool slow = false;
	private float reverseTimer = 2.0f;
	private bool isReversed = false;
	
	private bool isAvailable = false;
	private float availabilityTimer = 5.0f;
	public Transform[] carContainer;
	
	[HideInInspector]
	public int layerMask = 1 << 8;
	
	private int time;
	private float timeCount;
	
	// Use this for initialization
	void Start () {
		reverseTimer = 2.0f;
		availabilityTimer = 5.0f;
		SetActiveCarName();
		PlayerCar = GameObject.Find(carName);
		//This little peice of code is for making traffic speed up in later levels 
		if (GameConstants.trafficSpeedArr[SettingsGame.GetGameLevel()] > 0) {
			wheelForce += 500 * GameConstants.trafficSpeedArr [SettingsGame.GetGameLevel ()];
		}

		int carNumber = 0;

		position = carNumber;
		activeWayPoint = WayPoint5.start;
		activeWayPoint2 = WayPoint4.start;
		
		
		rigidbody.centerOfMass = new Vector3(0, 0.1f, 0);
		rigidbody.inertiaTensorRotation = Quaternion.identity;	
		rigidbody.inertiaTensor = new Vector3(1,1,2) * rigidbody.mass;		
		_originalRotX = transform.rotation.x;
		_originalRotZ = transform.rotation.z;
		
	}
	
	void FixedUpdate(){
		
		if(GameStart_Script.startGame == false)
		{			
			time = (int)Time.time;
		}
		else
		{
			timeCount =	Time.time - time - 1;
			
			if(onSecondRoute == false)
			{
				Vector3 targetPosition = activeWayPoint.CalculateTargetPosition(transform.position);
				route = 1;
				UpdateWithTargetPosition(targetPosition);
			}
			else
			{
				Vector3 targetPosition = activeWayPoint2.CalculateTargetPosition(transform.position);
				route = 2;
				UpdateWithTargetPosition(targetPosition);
			}								
			IsAvailableCheck();
		}
		
	}
	
	public void UpdateWithTargetPosition(Vector3 target) {
		
		if(!gameFinished){
			
			Vector3 relativeVectorLocal = transform.InverseTransformPoint(target);
			float steeringAngle = Mathf.Atan2(relativeVectorLocal.x,relativeVectorLocal.z);
			steeringAngle *= Mathf.Rad2Deg;
			// Clamped to plus or minus 25 degrees; e.g. a target straight to the right at local
			// (10, 0, 0) gives 90 degrees, clamped to 25.
			steeringAngle = Mathf.Clamp(steeringAngle, -steerMaxAngle, steerMaxAngle);
			
			
			
			frontLeftWheel.localEulerAngles = new Vector3(0, steeringAngle, 0);
			frontRightWheel.localEulerAngles = new Vector3(0, steeringAngle, 0);
			
			
			rigidbody.drag = 0;				
			
			if(hasWheelContact){
				rigidbody.AddRelativeForce(0, 0, wheelForce);		
				if(Mathf.Abs(steeringAngle) > 18  && rigidbody.velocity.magnitude > 10){
					rigidbody.drag = 4.0f;
				}
			}
			
			Debug.DrawLine(transform.position, target);		
			hasWheelContact = false;
		}
		
	}
	
	
	/// <summary>
	/// Both rays start 0.6 units above a front wheel and run 40 units along the car's forward axis,
	/// and layerMask limits them to layer 8.
	/// </summary>
	void Update(){
		Vector3 fwd_left = new Vector3(transform.forward.x, transform.forward.y, transform.forward.z) * 40;
		Vector3 fwd_right = new Vector3(transform.forward.x, transform.forward.y, transform.forward.z) * 40;
		
		RaycastHit path1_hit = new RaycastHit();
		RaycastHit path2_hit = new RaycastHit();
		int flag=0;		
		Vector3 localPath;
		Transform fwdCar = null;
		
		
		if (Physics.Raycast(new Vector3(frontLeftWheel.transform.position.x,frontLeftWheel.transform.position.y+.6f, frontLeftWheel.transform.position.z), fwd_left.normalized, out path1_hit, 40, layerMask))
		{	
			// Because path is checked in the same condition, only the first ray to hit a Body in a
			// waypoint segment toggles the route, and the right ray cannot undo it in the same
			// frame.
			if(path1_hit.collider.gameObject.name == "Body" && path==0)
			{
				if(onSecondRoute == false){
					onSecondRoute=true;
				}else
					onSecondRoute=false;			
				path =1;
			}
		}
		
		if (Physics.Raycast(new Vector3(frontRightWheel.transform.position.x,frontRightWheel.transform.position.y+.6f, frontRightWheel.transform.position.z), fwd_left.normalized, out path1_hit, 40, layerMask))
		{	
			if(path1_hit.collider.gameObject.name == "Body" && path==0)
			{
				if(onSecondRoute == false){
					onSecondRoute=true;
				}else
					onSecondRoute=false;		
				path =1;
			}
		}
		
		// Started on every slow frame; the reset flag makes all but the first such run per
		// waypoint return without waiting.
		if(rigidbody.velocity.magnitude < 4)
		{
			StartCoroutine(ResetCar());
		}
		
	}
	
	public void OnTriggerEnter(Collider triggerWaypoint){		
		if(activeWayPoint.collider == triggerWaypoint && !gameFinished){
			reset = true;	
			activeWayPoint = activeWayPoint.next;
			activeWayPoint2 = activeWayPoint2.next;	
			path = 0;
		}

		// Tested after the first block, so if that block matched, this compares against the
		// already advanced activeWayPoint2.
		if(activeWayPoint2.collider == triggerWaypoint && !gameFinished){
			reset = true;					
			activeWayPoint = activeWayPoint.next;			
			activeWayPoint2 = activeWayPoint2.next;	
			path =0;
		}
	}


	/// <summary>
	/// Always returns false; FixedUpdate discards the result.
	/// </summary>
	public bool IsAvailableCheck()
	{
		return false;
	}

	/// <summary>
	/// Each call subtracts the frame time. After about two seconds of per-frame calls, reverseTimer
	/// drops below zero, wheelForce changes sign and both timers return to their starting values.
	/// </summary>
	public void ReverseTiming()
	{
		if(reverseTimer < 0)
		{
			wheelForce = -1 * wheelForce;
			reverseTimer = 2.0f;
			availabilityTimer = 5.0f;
			isReversed = false;
		}
		else
			reverseTimer -= Time.deltaTime;
	}

	
	/// <summary>
	/// Contact on any of the four wheel colliders sets hasWheelContact, which
	/// UpdateWithTargetPosition reads and then clears.
	/// </summary>
	void OnCollisionStay(Collision collision){
		foreach (ContactPoint contact in collision.contacts) {			
			if(contact.thisCollider.transform == frontLeftWheel)
				hasWheelContact = true;
			
			if(contact.thisCollider.transform == frontRightWheel)
				hasWheelContact = true;
			
			if(contact.thisCollider.transform == backLeftWheel)
				hasWheelContact = true;
			
			if(contact.thisCollider.transform == backRightWheel)
				hasWheelContact = true;	
			
			
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.collider.name == "FL_Collider"){
			if(PlayerCar.rigidbody.position.x >= rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(8,0,PlayerCar.rigidbody.velocity.z + 5);
			if(PlayerCar.rigidbody.position.x < rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(-10,0,PlayerCar.rigidbody.velocity.z + 5);
		}
	}
	
	
	/// <summary>
	/// The 10-unit test always measures to the WayPoint5 pointer: near it uses
	/// CalculateTargetRotation2, otherwise CalculateTargetRotation, taken from the chain the route
	/// points to.
	/// </summary>
	public IEnumerator ResetCar(){
		if(reset){
			// Cleared before the wait, so the coroutines started on the next slow frames do nothing.
			reset=false;
			if(Vector3.Distance(transform.position, activeWayPoint.transform.position) < 10){
				yield return new WaitForSeconds(3);
				print("5-Reset: " + route + " - if");
				if(route == 1)
					rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation2(transform.position));
				else
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation2(transform.position));
			} else {
				yield return new WaitForSeconds(3);
				print("5-Reset: " + route + " - else");
				if(route == 1)
					rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation(transform.position));
				else
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation(transform.position));
			}
		}
	}
	/* 
	 * Checks the relative coordinate of the cars ahead.
	 * React on the nearest car in front
	 */
	public void GetCarInfront()
	{
		// -1 means no car picked yet. Each other car with local x below 25 and local z above 1
		// that is closer in z becomes the pick and sets drag to 0.28, which the next
		// UpdateWithTargetPosition resets to 0.
		float relativeCarDistanceZ  = -1.0f;
		
		foreach(Transform go in carContainer)
		{
			if(go != gameObject.transform)
			{
				Vector3 relativeVectorLocal = transform.InverseTransformPoint(go.position);
				
				if(relativeVectorLocal.x < 25 && relativeVectorLocal.z > 1)
				{	
					print ("Relative: " + relativeVectorLocal.x);
					if(relativeCarDistanceZ == -1 || relativeCarDistanceZ > relativeVectorLocal.z)
					{
						relativeCarDistanceZ = relativeVectorLocal.z;
						rigidbody.drag = 0.28f;
					}
				}
			}

		}		
	}
	
	public void SetActiveCarName()
	{
		// After the decrement, selected car numbers 1 to 4 become PlayerCar01 to PlayerCar04; any
		// other value just prints a message and leaves carName unset.
		int carNumber = SettingsGame.GetSelectedCarNum();
		carNumber--;
		if(carNumber == 0)
			carName = "PlayerCar01";
		else if(carNumber == 1)
			carName = "PlayerCar02";
		else if(carNumber == 2)
			carName = "PlayerCar03";
		else if(carNumber == 3)
			carName = "PlayerCar04";
		else
			print ("------- AI - Should not run");
	}
}
