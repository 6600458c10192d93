/*
 * Eases the x and/or y scale toward xTo and yTo, covering 10% of the remaining gap per physics
 * step and snapping once within .01.
 */
using UnityEngine;

public class ScaleBackPlus : MonoBehaviour {

	public bool scaleX;
	public bool scaleY;
	public float xTo;
	public float yTo;
	
	void FixedUpdate () {
		if (scaleX) {
			if (transform.localScale.x != xTo) {
				float newScale = xTo - transform.localScale.x;
				if (Mathf.Abs(newScale) < .01f) {
					newScale = xTo;
				} else {
					// From 2 toward 1 the steps go 2, 1.9, 1.81.
					newScale *= .1f;
					newScale += transform.localScale.x;
				}

				// The two-value Vector3 sets z to 0.
				transform.localScale = new Vector3(newScale, transform.localScale.y);
			}
		}
		if (scaleY) {
			if (transform.localScale.y != yTo) {
				float newScale2 = yTo - transform.localScale.y;
				if (Mathf.Abs(newScale2) < .01f) {
					newScale2 = yTo;
				} else {
					newScale2 *= .1f;
					newScale2 += transform.localScale.y;
				}

				transform.localScale = new Vector3(transform.localScale.x, newScale2);
			}
		}
	}
}
