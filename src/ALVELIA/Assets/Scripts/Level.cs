/*
 * Collects a level's Tunnel- and ParasiteHole-tagged objects into lists sorted left to right by x,
 * so that an index stands for a column.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour {

	[HideInInspector]
	public List<Vector3> spawnPoints;
	[HideInInspector]
	public List<GameObject> spawnPointsGO;
	[HideInInspector]
	public List<Vector3> parasiteHoles;

	void Start () {
		
	}

	/// <summary>
	/// The lists are never cleared, so each call appends another copy of every element.
	/// </summary>
	public void ListElements () {
		GameObject[] stp = GameObject.FindGameObjectsWithTag("Tunnel");
		foreach (GameObject s in stp) {
			spawnPoints.Add (s.transform.position);
			spawnPointsGO.Add (s);
			// Deactivate(false) greys each tunnel without the pop sound or the stretch.
			s.GetComponent<Tunnel>().Deactivate(false);
		}
		Vector3Sorter vs = new Vector3Sorter();
		spawnPoints.Sort (vs.Compare);
		// Sorted by the same x key, so index i names the same tunnel in both lists when the x
		// values differ.
		spawnPointsGO.Sort (new SpawnPointSorter().Compare);

		GameObject[] ph = GameObject.FindGameObjectsWithTag("ParasiteHole");
		foreach (GameObject p in ph) {
			parasiteHoles.Add (p.transform.position);
		}
		parasiteHoles.Sort (vs.Compare);
	}
}
