/*
 * A waypoint in a singly linked chain. Awake stores any object flagged isStart in the static start
 * field shared by all WayPoint objects, so when several are flagged, the last to wake wins.
 */
using UnityEngine;

[System.Serializable]
public class WayPoint : MonoBehaviour {
	[System.NonSerialized]
	public static WayPoint start;
	public WayPoint next;	
	public bool isStart;	
	
	public virtual Vector3 CalculateTargetPosition(Vector3 position){		
		// Aims at this waypoint until within 15 units, then at the next one; e.g. 20 units away
		// returns this position and 10 returns next's.
		if(Vector3.Distance(transform.position, position) >= 15) {		
			return transform.position;
		} else {
			return next.transform.position;
		}
	}

	public virtual Quaternion CalculateTargetRotation(Vector3 position)
	{
		return transform.rotation;
	}

	public virtual Quaternion CalculateTargetRotation2(Vector3 position)
	{
		return next.transform.rotation;
	}

	public virtual void Awake() {	
		if(isStart)
			start = this;

	}
	
	public virtual void OnDrawGizmos() {
		Gizmos.DrawIcon(this.transform.position, "Waypoint.tif");
	}
	
	public virtual void OnDrawGizmosSelected() {
		if(next){
			Gizmos.color = Color.green;
			Gizmos.DrawLine(this.transform.position, next.transform.position);
		}
	}
	
	public virtual Vector3 CalculatePosition(Vector3 position) {
		return next.transform.position;

	}
	
	public virtual float CalPosition() {
		float z = transform.position.z;
		return z;
	}

}
