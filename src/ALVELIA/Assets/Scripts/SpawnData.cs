/*
 * SpawnData is one drop-sequence entry: a delay in beats after the drop and a random spawn index.
 * SpawnPointSorter orders GameObjects by x ascending.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

public class SpawnData {

	public int delay;
	public int spawnPoint;

	public SpawnData (int d, int points) {
		delay = d;
		// The integer Range excludes the maximum, so points 5 gives 0 to 4.
		spawnPoint = UnityEngine.Random.Range(0, points);
	}
}

public class SpawnPointSorter: IComparer<GameObject>  
{  
	public int Compare(GameObject a, GameObject b)  
	{  
		if (a.transform.position.x < b.transform.position.x) {
			return -1;
		} else if (a.transform.position.x > b.transform.position.x) {
			return 1;
		}
		else {
			return 0;
		}
	}  
}
