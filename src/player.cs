using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class player : MonoBehaviour
{
    public Transform[] checkPointArray;

    [NonSerialized()]
    public static int currentCheckpoint;

    [NonSerialized()]
    public static int currentLap;

    public virtual IEnumerator Start()
    {
        // Static counters are reset at scene start so a replay does not keep the previous run's
        // progress.
        player.currentCheckpoint = 0;
        player.currentLap = 0;
        this.SortObjects();
        // Waits one second and one more frame before hiding the checkpoints, so every checkpoint
        // still runs its own Start (which caches the player) first.
        yield return (WaitForSeconds)new WaitForSeconds((float)1);
        yield return null;
        int Counter;
        Counter = 0;
        Transform[] temp_Transform;
        temp_Transform = this.checkPointArray;
        int ControlVariable;
        ControlVariable = (temp_Transform as Array).Length;
        for (; Counter < ControlVariable; Counter++)
        {
            ((Component)temp_Transform[Counter]).gameObject.SetActive(false);
        }
        ((Component)this.checkPointArray[0]).gameObject.SetActive(true);
    }

    public virtual void SortObjects()
    {
        GameObject[] tmp_GameObjectArray;
        tmp_GameObjectArray = GameObject.FindGameObjectsWithTag("checkpoint");
        // Route order comes from SortingGO_Script.SortArray, not from the order Find returns them
        // in; the checkpoint index depends on it.
        tmp_GameObjectArray = SortingGO_Script.SortArray(tmp_GameObjectArray);
        int Counter;
        Counter = 0;
        Transform[] temp_Transform_2;
        temp_Transform_2 = new Transform[(tmp_GameObjectArray as Array).Length];
        GameObject[] temp_GameObjectArray;
        temp_GameObjectArray = tmp_GameObjectArray;
        int ControlVariable_2;
        ControlVariable_2 = (temp_GameObjectArray as Array).Length;
        for (int ControlVar = 0; ControlVar < ControlVariable_2; ControlVar++)
        {
            GameObject Temp_GameObject;
            Temp_GameObject = temp_GameObjectArray[ControlVar];
            temp_Transform_2[Counter] = Temp_GameObject.transform;
            Counter++;
        }
        this.checkPointArray = temp_Transform_2;
    }

}
