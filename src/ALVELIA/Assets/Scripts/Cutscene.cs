/*
 * Fills the UI image named Bar in .75-second steps so that it tracks playback of refTrack.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cutscene : MonoBehaviour {

	public AudioClip refTrack;

	private int tick;
	private Image img;

	// Use this for initialization
	void Start () {
		if (GameObject.Find("Bar") != null) {
			tick = 0;
			img = GameObject.Find("Bar").GetComponent<Image>();
			// The first tick comes after half a step (.375 s).
			InvokeRepeating ("Progress", .75f*.5f, .75f);
		}
	}

	void Progress () {
		tick += 1;
		// The bar is full after length/.75 ticks; a 30 s track fills over 40 ticks.
		img.fillAmount = tick / (refTrack.length / .75f);
	}
}
