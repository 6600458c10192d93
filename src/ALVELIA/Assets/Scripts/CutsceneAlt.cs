/*
 * Loads nextScene half a second before track ends. If a Bar image exists, it also fills that bar
 * in .75-second steps over delayInSeconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CutsceneAlt : MonoBehaviour {

	public string nextScene;
	public float delayInSeconds;

	private AsyncOperation op;
	private int tick;
	private Image img;

	public AudioClip track;
	
	void Awake () {
	}

	void Start () {
		// For a 10 s clip, the scene changes at 9.5 s.
		Invoke ("ChangeScene", track.length - .5f);

		if (GameObject.Find("Bar") != null) {
			tick = 0;
			img = GameObject.Find("Bar").GetComponent<Image>();
			InvokeRepeating ("Progress", .75f*.5f, .75f);
		}
	}
	
	void Update () {
		
	}

	void Progress () {
		tick += 1;
		// The bar is paced by delayInSeconds rather than by track, so with delayInSeconds 6 it is
		// full after 8 ticks.
		img.fillAmount = tick / (delayInSeconds / .75f);
	}

	void ChangeScene () {
		SceneManager.LoadScene(nextScene);
	}
	
}
