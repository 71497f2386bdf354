using UnityEngine;

/// <summary>
/// A waypoint chain of its own, like WayPoint: its own start, and next of its own type over the
/// next that WayPoint's methods use.
/// </summary>
[System.Serializable]
public class WayPoint2 : WayPoint {
	[System.NonSerialized]
	public static new WayPoint2 start;
	
	public new WayPoint2 next { get { return (WayPoint2)base.next; } set { base.next = value; } }
	
	// Sets only this chain's start, never WayPoint.start.
	public override void Awake() {
		if(isStart)
			start = this;
	}
}
