/*
 * Grows an object from start by the score ratio times delta. Depending on usePositive, it follows
 * either the positive or the negative side of the score.
 */
using UnityEngine;

public class ScoreScaling : MonoBehaviour {

	private Game game;

	public float start;
	public float delta;
	public bool usePositive;
	public bool canGoBack;
	/// <summary>
	/// The largest scale reached so far; unless canGoBack is set, the scale never drops below it.
	/// </summary>
	private float extreme;

	void Start () {
		game = GameObject.Find("Scripts").GetComponent<Game>();
		transform.localScale = new Vector3(start, start, 1f);
		extreme = start;
	}

	void Update () {
		float ratio = game.GetScoreRatio();
		if (usePositive && ratio >= 0) {
			float newScale = start + ratio*delta;
			if (newScale >= extreme || canGoBack) {
				transform.localScale = new Vector3(newScale, newScale, 1f);
				if (newScale > extreme) {
					extreme = newScale;
				}
			}
		}
		if (!usePositive && ratio <= 0) {
			// ratio is ≤ 0 here, so subtracting grows the scale: ratio -0.5, start 1 and delta 2
			// give 2.
			float newScale2 = start - ratio*delta;
			if (newScale2 >= extreme || canGoBack) {
				transform.localScale = new Vector3(newScale2, newScale2, 1f);
				if (newScale2 > extreme) {
					extreme = newScale2;
				}
			}
		}
	}
}
