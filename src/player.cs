/*
 * Holds the ordered checkpoint list and the static progress counters that checkpoints reads and
 * advances. Start resets the counters and gathers the checkpoint objects by tag, in the order
 * SortingGO_Script gives. After waiting one second and a frame, it leaves only the first
 * checkpoint active.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class player : MonoBehaviour
{
    public Transform[] checkPointArray;

    /// <summary>
    /// Static, so the value survives scene loads; Start resets it for each run.
    /// </summary>
    [NonSerialized()]
    public static int currentCheckpoint;

    [NonSerialized()]
    public static int currentLap;

    public virtual IEnumerator Start()
    {
        player.currentCheckpoint = 0;
        player.currentLap = 0;
        // Sorting runs before any deactivation, since FindGameObjectsWithTag returns only active
        // objects.
        this.SortObjects();
        yield return new WaitForSeconds(1);
        yield return null;
        foreach (Transform checkPoint in this.checkPointArray)
        {
            checkPoint.gameObject.SetActive(false);
        }
        // If no tagged checkpoints exist, indexing element 0 throws.
        this.checkPointArray[0].gameObject.SetActive(true);
    }

    public virtual void SortObjects()
    {
        GameObject[] checkPointObjects = GameObject.FindGameObjectsWithTag("checkpoint");
        checkPointObjects = SortingGO_Script.SortArray(checkPointObjects);
        Transform[] sortedCheckPoints = new Transform[checkPointObjects.Length];
        for (int i = 0; i < checkPointObjects.Length; i++)
        {
            sortedCheckPoints[i] = checkPointObjects[i].transform;
        }
        this.checkPointArray = sortedCheckPoints;
    }

}
