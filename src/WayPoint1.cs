using UnityEngine;

/// <summary>
/// A waypoint chain of its own, like WayPoint: its own start, and next of its own type over the
/// next that WayPoint's methods use.
/// </summary>
[System.Serializable]
public class WayPoint1 : WayPoint {
	[System.NonSerialized]
	public static new WayPoint1 start;
	
	public new WayPoint1 next { get { return (WayPoint1)base.next; } set { base.next = value; } }
	
	// Sets only this chain's start, never WayPoint.start.
	public override void Awake() {
		if(isStart)
			start = this;
	}
}
