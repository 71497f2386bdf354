/*
 * Drives an AI car along one of two waypoint chains, WayPoint and WayPoint1, by steering its front
 * wheels toward a target and pushing the rigidbody forward. Each physics step, FixedUpdate takes
 * the target from the chain chosen by onSecondRoute and passes it to UpdateWithTargetPosition.
 * That method applies force only if OnCollisionStay reported a wheel contact since the last step.
 * Update casts forward rays from the front wheels and switches chains when they hit an object
 * named "Body". Entering a waypoint trigger advances both chains, re-arms that switch and arms
 * ResetCar, which turns a slow car back toward its waypoint.
 */
using UnityEngine;
using System.Collections;

public class AI_Script : MonoBehaviour
{
  public Transform frontLeftWheel;
  public Transform frontRightWheel;
  public Transform backLeftWheel;
  public Transform backRightWheel;
  public GameObject PlayerCar;
  private string carName;
  /// <summary>
  /// Forward force applied on each physics step that has wheel contact. Start adds 500 per
  /// trafficSpeedArr step, so a value of 2 gives 120 + 1000 = 1120.
  /// </summary>
  public float wheelForce = 120.0f;
  /// <summary>
  /// OnCollisionStay sets this and UpdateWithTargetPosition clears it, so force needs a fresh
  /// contact report every step.
  /// </summary>
  private bool hasWheelContact = false;
  private float steerMaxAngle = 25;
  
  /// <summary>
  /// Current waypoints on the two chains; OnTriggerEnter advances both together so they stay at the
  /// same index.
  /// </summary>
  private WayPoint activeWayPoint = null;
  private WayPoint1 activeWayPoint2 = null;
  private Transform TempPosition;
  private bool gameFinished = false;
   
   public static int carPosition = 0; 
   public static int position = 0;
   
   private bool collion = false;
   
   private float _originalRotX;
	 private float _originalRotZ;
	 /// <summary>
	 /// Chooses the chain FixedUpdate follows; Update's raycasts toggle it.
	 /// </summary>
	 private bool onSecondRoute =false;
	 /// <summary>
	 /// Armed by OnTriggerEnter and consumed by the first ResetCar that runs afterwards.
	 /// </summary>
	 private bool reset = false;
	 /// <summary>
	 /// 0 allows one route switch; Update sets it to 1 after switching and OnTriggerEnter sets it
	 /// back to 0, so there is at most one switch per waypoint.
	 /// </summary>
	 private int path=0;
	 /// <summary>
	 /// 1 for the WayPoint chain, 2 for WayPoint1; ResetCar reads it to pick the chain to face.
	 /// </summary>
	 private int route=1;
	 private bool slow = false;
	 private float reverseTimer=2;
	 private bool isReversed =false;
	private bool isAvailable = false;
	 private float availabilityTimer =5;
	 public Transform[] carContainer;
   /// <summary>
   /// Raycasts in Update only see colliders on layer 8.
   /// </summary>
   [HideInInspector] public int layerMask = 1 << 8;
   private int time;
   private float timeCount;

  public virtual void Start()
  {
	reverseTimer=2;
	availabilityTimer=5;
	SetActiveCarName();
    PlayerCar = GameObject.Find(carName);

	// Additional traffic speed (easy=0, medium=1, hard=2)
	if (GameConstants.trafficSpeedArr[SettingsGame.GetGameLevel()] > 0)
	{
		// The extra force is added once per scene start; a zero entry leaves the Inspector value.
		wheelForce = wheelForce + 500 * GameConstants.trafficSpeedArr[SettingsGame.GetGameLevel()];
	}
	
	position = 0;
	activeWayPoint = WayPoint.start;
	  activeWayPoint2 = WayPoint1.start;
	rigidbody.centerOfMass = new Vector3(0, 0.1f,0);
	rigidbody.inertiaTensorRotation = Quaternion.identity;
    // Gives the local z axis twice the inertia of x and y, all scaled by the car's mass.
    rigidbody.inertiaTensor = new Vector3(1.0f, 1.0f, 2.0f) * rigidbody.mass;
    // These are quaternion components, not Euler angles.
    _originalRotX = transform.rotation.x;
    _originalRotZ = transform.rotation.z;

  }

	public virtual void UpdateWithTargetPosition(Vector3 target)
	{
		if(!gameFinished)
		{
			// A target at local (5, 0, 5) gives atan2(5, 5) = 45 degrees, which the clamp cuts to
			// 25.
			Vector3 nextTarget = transform.InverseTransformPoint(target);
			float steerAngle = Mathf.Atan2(nextTarget.x, nextTarget.z);
			steerAngle *= Mathf.Rad2Deg;
			steerAngle = Mathf.Clamp(steerAngle, -steerMaxAngle, steerMaxAngle);
			frontLeftWheel.localEulerAngles = new Vector3(0, steerAngle, 0);
			frontRightWheel.localEulerAngles = new Vector3(0, steerAngle, 0);
			// Drag is reset every step and raised to 4 only for turns over 18 degrees at speeds
			// above 10, which slows the car in sharp bends.
			rigidbody.drag = 0;
			if (hasWheelContact)
			{
				rigidbody.AddRelativeForce(00, 0, wheelForce);
				if(Mathf.Abs(steerAngle) > 18)
				{
				  if(rigidbody.velocity.magnitude > 10)
				  {
					rigidbody.drag =4;
				  }
		        }

			}
			Debug.DrawLine(transform.position, target);
			hasWheelContact = false;
		}
	}

	public virtual void FixedUpdate()
	{
		
		if(!GameStart_Script.startGame)
		{
			// Until the race starts this keeps the whole-second time, so timeCount later counts
			// from the start.
			time = (int)Time.time;
		}
		else
		{
			// With start recorded as 12 and Time.time 20.5, timeCount is 7.5.
			timeCount = Time.time  - time - 1;
			
			Vector3 target;
			
			
			// When onSecondRoute is false the car follows the WayPoint route, and when true the
			// WayPoint1 route. route records which one for ResetCar.
			if(!onSecondRoute)
			{
				target = activeWayPoint.CalculateTargetPosition(transform.position);
				route=1;
			}
			else
			{
				target = activeWayPoint2.CalculateTargetPosition(transform.position);
				route=2;
			}
		
				UpdateWithTargetPosition(target);
				
				IsAvailableCheck();
			}
  }
	
	public virtual void OnTriggerEnter(Collider triggerWaypoint)
	{
		// A trigger that is the active waypoint of either chain advances both chains.
		if (activeWayPoint.collider == triggerWaypoint)
		{
			if(!gameFinished)
			{
			  reset = true;
			  activeWayPoint = activeWayPoint.next;
			  activeWayPoint2 = activeWayPoint2.next;
			  path =0;
			}
		}
		if (activeWayPoint2.collider == triggerWaypoint)
		{
			if(!gameFinished)
			{
			  reset = true;
			  activeWayPoint = activeWayPoint.next;
			  activeWayPoint2 = activeWayPoint2.next;
			  path =0;
			}
		}
	}
	
	public virtual void Update()
	{
				Vector3 fwd = new Vector3(transform.forward.x, transform.forward.y, transform.forward.z) * 40;
				RaycastHit hit;
			// The ray starts 0.6 above the left front wheel and reaches 40 units ahead.
			if (Physics.Raycast(new Vector3(frontLeftWheel.transform.position.x,frontLeftWheel.transform.position.y+0.6f,frontLeftWheel.transform.position.z), fwd, out hit, 40,layerMask))
				{
				  // Only a "Body" hit while path is 0 toggles the route.
				  if(hit.collider.gameObject.name == "Body" && path==0)
				  {
					if(onSecondRoute)
					{
					  onSecondRoute = false;
					}
					else
					{
					  onSecondRoute=true;
					}
					  path =1;
				  }

				}
			
			if (Physics.Raycast(new Vector3(frontRightWheel.transform.position.x,frontRightWheel.transform.position.y+0.6f,frontRightWheel.transform.position.z), fwd, out hit, 40,layerMask))
				{
				  if(hit.collider.gameObject.name == "Body" && path==0)
				  {
					if(onSecondRoute)
					{
					  onSecondRoute = false;
					}
					else
					{
					  onSecondRoute=true;
					}
					path =1;
				  }
				}
			// This starts a coroutine on every slow frame, but only the first one that finds reset
			// set does any work.
			if(rigidbody.velocity.magnitude < 4)
			{				
			  StartCoroutine(ResetCar());				
			}
	}
	public virtual bool IsAvailableCheck() {return false;}
	
	/// <summary>
	/// Counts reverseTimer down by frame time; once it drops below zero, this flips the sign of
	/// wheelForce and restores the timers to 2 and 5. Called every frame, it flips about every two
	/// seconds.
	/// </summary>
	public virtual void ReverseTiming()
	{
		if(reverseTimer <0)
		{
		  wheelForce = -1 * wheelForce;
		  reverseTimer=2;
		  availabilityTimer = 5;
		  isReversed = false;
		}
		else
		{
		  reverseTimer -= Time.deltaTime;
		}
	}
	
	public virtual void OnCollisionStay(Collision collision)
	{
	  // Any contact on one of the four wheel transforms counts as ground contact.
	  foreach (ContactPoint contact in collision.contacts)
	  {
		if (contact.thisCollider.transform == frontLeftWheel)
		{
		  hasWheelContact = true;
		}
		if (contact.thisCollider.transform == frontRightWheel)
		{
		  hasWheelContact = true;
		}
		if (contact.thisCollider.transform == backLeftWheel)
		{
		  hasWheelContact = true;
		}
		if (contact.thisCollider.transform == backRightWheel)
		{
		  hasWheelContact = true;
		}
	  }
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
	  // If the player's collider named "FL_Collider" hits this car, the player is pushed sideways:
	  // 8 if at or right of this car's x, otherwise -10. Vertical velocity is set to zero and
	  // forward velocity raised by 5.
	  if(collision.collider.name == "FL_Collider")
	  {
		if (PlayerCar.rigidbody.position.x >= rigidbody.position.x)
		{
			PlayerCar.rigidbody.velocity = new Vector3(8, 0, PlayerCar.rigidbody.velocity.z + 5);
		}
		if (PlayerCar.rigidbody.position.x < rigidbody.position.x)
		{
			PlayerCar.rigidbody.velocity = new Vector3(-10, 0, PlayerCar.rigidbody.velocity.z + 5);
		}
	  }
	}
	
	public virtual IEnumerator ResetCar()
	{
	  if(reset)
	  {
		// Cleared before the wait, so the coroutines started on the next slow frames do nothing.
		reset =false;
		// The distance is measured before the three-second wait. Within 10 units of the WayPoint
		// target it uses CalculateTargetRotation2, otherwise CalculateTargetRotation.
		if (Vector3.Distance(transform.position, activeWayPoint.transform.position) < 10) 
		{
		  yield return new WaitForSeconds(3);
		  print("0-Reset: " + route + " - if");
		  if(route == 1)
		  {
		    rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation2(transform.position));
		  }
		  else
		  {
		    rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation2(transform.position));
		  }

		}
		else
		{
		  yield return new WaitForSeconds(3);
		  print("0-Reset: " + route + " - else");
		  if(route == 1)
		  {
		    rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation(transform.position));
		  }
		  else
		  {
		    rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation(transform.position));
		  }
		 }
	  }
	}

	/// <summary>
	/// Scans carContainer, skipping this car. A car counts as ahead when its local x is below 25,
	/// with no lower limit, and it is more than 1 unit in front. nearDistance uses -1 to mean none
	/// found yet, and each closer car sets drag to 0.15 again.
	/// </summary>
	public virtual void GetCarInfront()
	{
		
		float nearDistance = -1;

		foreach (Transform car in carContainer)
		{
		  if (car != this.gameObject.transform)
		  {
			Vector3 localSpaceInfront= transform.InverseTransformPoint(car.position);
			if (localSpaceInfront.x < 25 && localSpaceInfront.z > 1)
			{
			  if(nearDistance == -1 || nearDistance > localSpaceInfront.z)
			  {
				nearDistance = localSpaceInfront.z;
				rigidbody.drag=0.15f;
			  }
			}
		  }
		}
		
	}

	public virtual void SetActiveCarName()
	{
	  // Selected cars 1 to 4 map to PlayerCar01 to PlayerCar04. Any other number leaves carName
	  // unset and only prints a message.
	  int CarNo = SettingsGame.GetSelectedCarNum() - 1;
		if(CarNo == 0)
		{
		  carName ="PlayerCar01";
		}
		else if(CarNo == 1)
		{
		  carName ="PlayerCar02";
		}
		else if(CarNo == 2)
		{
		  carName ="PlayerCar03";
		}
		else if(CarNo == 3)
		{
		  carName ="PlayerCar04";
		}
		else
		{
		  print("------- AI - Should not run");
		}
	}
}
