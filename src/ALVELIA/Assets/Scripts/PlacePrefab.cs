/*
 * Replaces itself with an instance of prefab at the prefab's own position, under the same parent.
 */
using UnityEngine;

public class PlacePrefab : MonoBehaviour {

	public GameObject prefab;
	
	void Awake () {
		GameObject go = GameObject.Instantiate(prefab, prefab.transform.position, Quaternion.identity) as GameObject;
		go.transform.SetParent(transform.parent);
		Destroy(gameObject);
	}
	
}
