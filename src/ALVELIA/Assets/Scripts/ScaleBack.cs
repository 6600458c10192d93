/*
 * Eases the x/y scale back to 1 on each physics step, closing 10% of the gap (1.5, 1.45, 1.405…)
 * and snapping to 1 once within .05.
 */
using UnityEngine;

public class ScaleBack : MonoBehaviour {
	
	void FixedUpdate () {
		if (transform.localScale.x == 1f) {return;}

		float newScale = 1f - transform.localScale.x;
		if (Mathf.Abs(newScale) < .05f) {
			transform.localScale = Vector3.one;
		} else {
			newScale *= .1f;
			newScale += transform.localScale.x;

			// The two-value Vector3 sets z to 0.
			transform.localScale = new Vector3(newScale, newScale);
		}
	}
}
