/*
 * Orders Vector3 values by x ascending, ignoring y and z; equal x values compare as 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vector3Sorter : IComparer<Vector3>  
{  
	public int Compare(Vector3 a, Vector3 b)  
	{
		if (a.x < b.x) {
			return -1;
		} else if (a.x > b.x) {
			return 1;
		}
		else {
			return 0;
		}
	}  
}
