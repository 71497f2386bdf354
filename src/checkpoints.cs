using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Marks a checkpoint trigger; it only counts while it is the checkpoint that
/// player.currentCheckpoint points at in the player's sorted checkPointArray.
/// </summary>
[Serializable]
public class checkpoints : MonoBehaviour
{
    [NonSerialized()]
    public static Transform playerTransform;

    private float timeTakenCP;

    public checkpoints()
    {
        this.timeTakenCP = 10f;
    }

    public virtual void Start()
    {
        this.timeTakenCP = 10f;
        // Cached statically so every checkpoint can reach the player's checkPointArray; needs
        // exactly one object tagged "Player" in the scene, or this throws.
        checkpoints.playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void OnTriggerStay(Collider other)
    {
        bool ret0;
        // Only the player's own collider counts, so other cars and the player's other colliders
        // do not run the dwell timer down.
        if ((UnityEngine.Object)other.transform == (UnityEngine.Object)checkpoints.playerTransform && (UnityEngine.Object)this.transform == (UnityEngine.Object)((player)((Component)checkpoints.playerTransform).GetComponent(typeof(player))).checkPointArray[player.currentCheckpoint].transform)
        {
            ret0 = true;
        }
        else
        {
            ret0 = false;
        }
        if (ret0)
        {
            // The player has to stay inside the trigger for 10 seconds of frame time before it
            // counts, so just driving through does not deliver.
            this.timeTakenCP -= Time.deltaTime;
            bool ret1;
            if (this.timeTakenCP >= 0)
            {
                ret1 = false;
            }
            else
            {
                ret1 = true;
            }
            if (ret1)
            {
                print((object)"CP Reached to finished ----------- ");
                bool ret2;
                if (player.currentCheckpoint + 1 < (((player)((Component)checkpoints.playerTransform).GetComponent(typeof(player))).checkPointArray as Array).Length)
                {
                    ret2 = true;
                }
                else
                {
                    ret2 = false;
                }
                if (ret2)
                {
                    bool ret3;
                    // The lap count goes up only when leaving checkpoint 0, so the first delivery
                    // of each round through the array raises currentLap.
                    if (player.currentCheckpoint == 0)
                    {
                        ret3 = true;
                    }
                    else
                    {
                        ret3 = false;
                    }
                    if (ret3)
                    {
                        player.currentLap++;
                    }
                    player.currentCheckpoint++;
                }
                else
                {
                    // After the last checkpoint the index wraps to 0, so the route loops and never
                    // runs past the array.
                    player.currentCheckpoint = 0;
                }
                this.visualAid();
            }
        }
    }

    public virtual void visualAid()
    {
        GameObject.Find(((UnityEngine.Object)this.gameObject).name).SendMessage("NewFinishSpotValuesSet");
        Transform[] temp_Transform;
        int Counter = 0;
        // Turns every checkpoint off and then turns on only the new current one, so exactly one
        // drop-off spot is visible at a time.
        temp_Transform = ((player)((Component)checkpoints.playerTransform).GetComponent(typeof(player))).checkPointArray;
        int ControlVariable;
        ControlVariable = (temp_Transform as Array).Length;
        for (; Counter < ControlVariable; Counter++)
        {
            ((Component)temp_Transform[Counter]).gameObject.SetActive(false);
        }
        // Resets the dwell timer here as well, since this object may become the current checkpoint
        // again after the index wraps.
        this.timeTakenCP = 10f;
        ((Component)((player)((Component)checkpoints.playerTransform).GetComponent(typeof(player))).checkPointArray[player.currentCheckpoint]).gameObject.SetActive(true);
        print((object)(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TimeRemaining: ", (object)Timer_Script.timeLimit), "  ObjectName: "), (object)((UnityEngine.Object)((Component)((player)((Component)checkpoints.playerTransform).GetComponent(typeof(player))).checkPointArray[player.currentCheckpoint]).gameObject).name)));
        // Tells the camera object a package was delivered; this runs after currentCheckpoint has
        // moved on.
        GameObject.Find("Main Camera").SendMessage("DeliverPackageOnDestination");
        checkpoints.playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    }

}
