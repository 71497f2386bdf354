/*
 * Sits on each checkpoint trigger. While the player's collider stays inside the currently active
 * checkpoint, a 10-second dwell timer runs down, and then player.currentCheckpoint advances. After
 * the last checkpoint it wraps to 0, and the lap count rises when moving on from checkpoint 0.
 * visualAid then shows only the new checkpoint, resets the timer and notifies this object and the
 * Main Camera, sharing progress through the static fields of player.
 */
using System;
using UnityEngine;

[Serializable]
public class checkpoints : MonoBehaviour
{
    /// <summary>
    /// Static, so every checkpoint shares it, and each Start overwrites it with the same tagged
    /// object.
    /// </summary>
    [NonSerialized()]
    public static Transform playerTransform;

    /// <summary>
    /// The seconds the player must stay inside before the checkpoint counts.
    /// </summary>
    private float timeTakenCP;

    public checkpoints()
    {
        this.timeTakenCP = 10f;
    }

    public virtual void Start()
    {
        this.timeTakenCP = 10f;
        checkpoints.playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void OnTriggerStay(Collider other)
    {
        // Only the player's own collider counts, so other cars and the player's other colliders
        // do not run the dwell timer down.
        if (other.transform == checkpoints.playerTransform && this.transform == checkpoints.playerTransform.GetComponent<player>().checkPointArray[player.currentCheckpoint].transform)
        {
            // Nothing here resets the timer when the player leaves, so partial time carries over
            // to the next stay.
            this.timeTakenCP -= Time.deltaTime;
            if (this.timeTakenCP < 0)
            {
                print("CP Reached to finished ----------- ");
                // With 4 checkpoints, index 3 wraps to 0, while index 0 moves to 1 and adds a lap.
                if (player.currentCheckpoint + 1 < checkpoints.playerTransform.GetComponent<player>().checkPointArray.Length)
                {
                    if (player.currentCheckpoint == 0)
                    {
                        player.currentLap++;
                    }
                    player.currentCheckpoint++;
                }
                else
                {
                    player.currentCheckpoint = 0;
                }
                this.visualAid();
            }
        }
    }

    public virtual void visualAid()
    {
        // GameObject.Find returns the first object with this name, which may be another object
        // with the same name.
        GameObject.Find(this.gameObject.name).SendMessage("NewFinishSpotValuesSet");
        foreach (Transform checkPoint in checkpoints.playerTransform.GetComponent<player>().checkPointArray)
        {
            // Every checkpoint is deactivated first so that only the new current one is left
            // active.
            checkPoint.gameObject.SetActive(false);
        }
        this.timeTakenCP = 10f;
        checkpoints.playerTransform.GetComponent<player>().checkPointArray[player.currentCheckpoint].gameObject.SetActive(true);
        print("TimeRemaining: " + Timer_Script.timeLimit + "  ObjectName: " + checkpoints.playerTransform.GetComponent<player>().checkPointArray[player.currentCheckpoint].gameObject.name);
        GameObject.Find("Main Camera").SendMessage("DeliverPackageOnDestination");
        checkpoints.playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

}
