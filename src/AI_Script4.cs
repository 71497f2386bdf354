/*
 * Runs a physics-driven traffic car. After the race starts, each FixedUpdate asks the active chain
 * for a target point. UpdateWithTargetPosition then turns the front wheels toward that point and
 * pushes the body forward, but only if OnCollisionStay has seen a wheel contact since the last
 * push. OnTriggerEnter moves the WayPoint4 and WayPoint5 pointers forward together, so both chains
 * stay at the same step whichever one is followed. Update starts ResetCar whenever the car is
 * slow, and ResetCar turns the body at most once per waypoint trigger.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one traffic car along the WayPoint4 chain (route 1) or the WayPoint5 chain (route 2).
/// onSecondRoute picks the chain and flips when a forward ray meets another car's "Body".
/// </summary>
[System.Serializable]
public class AI_Script4 : MonoBehaviour {

	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	public GameObject PlayerCar;
	/// <summary>
	/// Set by SetActiveCarName from the selected car number, then used in Start to look up the
	/// player's car object.
	/// </summary>
	private string carName;

	/// <summary>
	/// Forward force pushed each physics step while a wheel has contact; Start raises it per level,
	/// and ReverseTiming can flip its sign.
	/// </summary>
	public float wheelForce = 120.0f;
	/// <summary>
	/// OnCollisionStay sets this and UpdateWithTargetPosition clears it after use, so it reports
	/// only contact since the last steering step.
	/// </summary>
	bool hasWheelContact = false;
	float steerMaxAngle = 25.0f;

	
	/// <summary>
	/// Pointers into the two chains; both always advance together, so they stay the same number of
	/// steps from their starts.
	/// </summary>
	WayPoint4 activeWayPoint;
	WayPoint5 activeWayPoint2;


	private Transform TempPosition;

	bool gameFinished = false;

	[System.NonSerialized]
	public static int carPosition;
	[System.NonSerialized]
	public static int position;

	bool collion = false;
	float _originalRotX=0f;
	float _originalRotZ=0f;

	bool onSecondRoute=false;
	/// <summary>
	/// Armed by each waypoint trigger and consumed by the first ResetCar run that finds it set.
	/// </summary>
	bool reset = false;
	int path=0;
	int route=1;
	private bool slow = false;
	private float reverseTimer = 2.0f;
	private bool isReversed = false;
	
	private bool isAvailable = false;
	private float availabilityTimer = 5.0f;
	public Transform[] carContainer;
	
	/// <summary>
	/// Bit mask for layer 8 only (1 &lt;&lt; 8 = 256), so the forward rays ignore colliders on
	/// every other layer.
	/// </summary>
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
		if (GameConstants.trafficSpeedArr[SettingsGame.GetGameLevel()] > 0)
		{
			// Example: a level entry of 1 adds 500, giving 620 with the default 120; entries of 0
			// or below leave the force unchanged.
			wheelForce += 500 * GameConstants.trafficSpeedArr[SettingsGame.GetGameLevel()];
		}

		int carNumber = 0;

		position = carNumber;
		activeWayPoint = WayPoint4.start;
		activeWayPoint2 = WayPoint5.start;

		
		// Low center of mass and a mass-scaled inertia tensor, e.g. mass 1000 gives (1000, 1000,
		// 2000), so rotation about local z is resisted twice as much as about x or y.
		rigidbody.centerOfMass = new Vector3(0, 0.1f, 0);
		rigidbody.inertiaTensorRotation = Quaternion.identity;	
		rigidbody.inertiaTensor = new Vector3(1,1,2) * rigidbody.mass;		
		_originalRotX = transform.rotation.x;
		_originalRotZ = transform.rotation.z;

	}
	
	void FixedUpdate(){

		if(GameStart_Script.startGame == false)
		{			
			// Before the start, time holds whole seconds of Time.time, so timeCount later counts
			// from about one second past the start; e.g. time 12 and Time.time 15.5 give 2.5.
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

	/// <summary>
	/// Heading error is atan2(x, z) of the target in the car's local space, e.g. local (5, 0, 5)
	/// gives 45 degrees, which is clamped to 25.
	/// </summary>
	public void UpdateWithTargetPosition(Vector3 target) {
		
		if(!gameFinished){

			Vector3 relativeVectorLocal = transform.InverseTransformPoint(target);
			float steeringAngle = Mathf.Atan2(relativeVectorLocal.x,relativeVectorLocal.z);
			steeringAngle *= Mathf.Rad2Deg;
			steeringAngle = Mathf.Clamp(steeringAngle, -steerMaxAngle, steerMaxAngle);
			

			
			frontLeftWheel.localEulerAngles = new Vector3(0, steeringAngle, 0);
			frontRightWheel.localEulerAngles = new Vector3(0, steeringAngle, 0);
					
			// Drag returns to 0 every step and rises to 4 only when steering beyond 18 degrees
			// above speed 10, slowing the car in sharp turns.
			rigidbody.drag = 0;				
			
			if(hasWheelContact){
			rigidbody.AddRelativeForce(0, 0, wheelForce);		
				if(Mathf.Abs(steeringAngle) > 18 && rigidbody.velocity.magnitude > 10){
					rigidbody.drag = 4.0f;
				}
			}
			
			Debug.DrawLine(transform.position, target);		
			hasWheelContact = false;
		}
		
	}

	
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
			if(path1_hit.collider.gameObject.name == "Body")
			{
				if(path == 0){
					if(onSecondRoute == false){
						onSecondRoute=true;
					}else
						onSecondRoute=false;			
					// Setting path to 1 stops the right-wheel ray below, or any later frame, from
					// swapping the route back until OnTriggerEnter clears it at the next waypoint.
					path =1;
				}

			}
		}
		
		if (Physics.Raycast(new Vector3(frontRightWheel.transform.position.x,frontRightWheel.transform.position.y+.6f, frontRightWheel.transform.position.z), fwd_left.normalized, out path1_hit, 40, layerMask))
		{	
			if(path1_hit.collider.gameObject.name == "Body")
			{
				if(path == 0){
					if(onSecondRoute == false){
						onSecondRoute=true;
					}else
						onSecondRoute=false;		
					path =1;
				}
			}
		}
		
		if(rigidbody.velocity.magnitude < 4)
		{
			StartCoroutine(ResetCar());
		}
		
	}
	
	/// <summary>
	/// Entering either active waypoint's trigger steps both chains forward, arms reset and reopens
	/// the route-switch latch.
	/// </summary>
	public void OnTriggerEnter(Collider triggerWaypoint){		
		if(activeWayPoint.collider == triggerWaypoint && !gameFinished){
			reset = true;	
			activeWayPoint = activeWayPoint.next;
			activeWayPoint2 = activeWayPoint2.next;	
			path = 0;
		}
		
		if(activeWayPoint2.collider == triggerWaypoint && !gameFinished){
			reset = true;					
			activeWayPoint = activeWayPoint.next;			
			activeWayPoint2 = activeWayPoint2.next;	
			path =0;
		}
	}

	public bool IsAvailableCheck()
	{
		return false;
	}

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
	
	/// <summary>
	/// A hit from a collider named FL_Collider throws the player car sideways: +x at 8 if it is at
	/// or past this car's x, otherwise -x at 10. Its vertical speed is zeroed and 5 is added to its
	/// z speed, e.g. 20 becomes 25.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if(collision.collider.name == "FL_Collider"){
			if(PlayerCar.rigidbody.position.x >= rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(8,0,PlayerCar.rigidbody.velocity.z + 5);
			if(PlayerCar.rigidbody.position.x < rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(-10,0,PlayerCar.rigidbody.velocity.z + 5);
		}
	}
	
	/// <summary>
	/// After a 3 second wait, turns the body to a rotation from the followed chain. Within 10 units
	/// of the route-1 pointer it uses CalculateTargetRotation2, otherwise CalculateTargetRotation.
	/// </summary>
	public IEnumerator ResetCar(){
		if(reset){
			// Cleared before the wait, so the coroutines started on the next slow frames do nothing.
			reset=false;
			if(Vector3.Distance(transform.position, activeWayPoint.transform.position) < 10){
			yield return new WaitForSeconds(3);
			print("4-Reset: " + route + " - if");
			if(route == 1)
				rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation2(transform.position));
			else
				rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation2(transform.position));
			} else {
				yield return new WaitForSeconds(3);
				print("4-Reset: " + route + " - else");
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
		float relativeCarDistanceZ  = -1.0f;

		foreach(Transform go in carContainer)
			{
				if(go != gameObject.transform)
				{
					Vector3 relativeVectorLocal = transform.InverseTransformPoint(go.position);
					

					if(relativeVectorLocal.x < 25 && relativeVectorLocal.z > 1)
					{
						if(relativeCarDistanceZ == -1 || relativeCarDistanceZ > relativeVectorLocal.z)
						{
							relativeCarDistanceZ = relativeVectorLocal.z;
							rigidbody.drag = 0.25f;
						}
					}
				}
			}

	}
	
	public void SetActiveCarName()
	{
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
