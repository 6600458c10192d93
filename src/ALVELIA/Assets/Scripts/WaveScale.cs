/*
 * Makes the y scale oscillate between .9 and 1.05. Starting from a random height, a coroutine
 * eases toward one bound by 1% of the gap per physics step, then switches target and starts again.
 */
using UnityEngine;
using System.Collections;

public class WaveScale : MonoBehaviour {

	private Vector3 targetScale;

	private float max = 1.05f;
	private float min = .9f;

	void Awake () {
		transform.localScale = new Vector3(1f, Random.Range (min, max));
	}

	void Start () {
		targetScale = new Vector3(1f, min);
		StartCoroutine ("Scale");
	}

	IEnumerator Scale () {
		// Stops within .05 of the target, because a 1% step only ever approaches it.
		while (Mathf.Abs(transform.localScale.y - targetScale.y) > .05f) {
			float newScale = transform.localScale.y - (transform.localScale.y - targetScale.y) * .01f;
			transform.localScale = new Vector3(1f, newScale);
			yield return new WaitForFixedUpdate();
		}
		// A target below max means it was min, so the bound flips.
		if (targetScale.y < max) {
			targetScale = new Vector3(1f, max);
		} else {
			targetScale = new Vector3(1f, min);
		}
		// A fresh coroutine runs the next leg, and this one ends after yielding once.
		StartCoroutine ("Scale");
		yield return new WaitForFixedUpdate();
	}
}
