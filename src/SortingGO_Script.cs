/*
 * Sorts GameObjects in ascending order of the integer value of their names, using an exchange
 * sort, and returns the array.
 */
using System;
using UnityEngine;

[Serializable]
public class SortingGO_Script : MonoBehaviour {
	
	public SortingGO_Script() {}
	
	public static GameObject[] SortArray (GameObject[] arrToSort)
	{
		// No copy is made: the caller's array is reordered and returned.
		GameObject[] arrSorted = arrToSort;
		for ( int i = 0; i < arrSorted.Length; i++ )
		{
			for ( int j = i+1; j < arrSorted.Length; j++ )
			{
				// Example: names "3","1","2" become "1","3","2" after i=0 and "1","2","3" after
				// i=1.
				if(UnityScript.Lang.UnityBuiltins.parseInt(arrSorted[i].name)>UnityScript.Lang.UnityBuiltins.parseInt(arrSorted[j].name))
				{
					GameObject tmp = arrSorted[i];
					arrSorted[i] = arrSorted[j];
					arrSorted[j] = tmp;
				}
			}
			
		}
		return arrSorted;
	}
	
	
}
