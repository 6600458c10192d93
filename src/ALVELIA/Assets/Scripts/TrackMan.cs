/*
 * A persistent music sequencer that drives scene flow. Awake schedules every track back to back.
 * Update watches which source has started and loads the matching Game or Intro scene. The object
 * also holds state shared across scenes: levelIndex, the loop count and the score. When every
 * source is silent after track 6, Loop replays tracks 1 onward; MegaStop stops everything and
 * destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class TrackMan : MonoBehaviour {

	public AudioClip[] tracks;

	private List<AudioSource> sources;
	private int playing;

	[HideInInspector]
	public int levelIndex;

	[HideInInspector]
	public int loop;
	[HideInInspector]
	public int score;

	protected TrackMan () {
	}
	
	void Awake() {
		DontDestroyOnLoad(gameObject);
		loop = 0;
		score = 0;

		sources = new List<AudioSource>();
		float d = 0f;
		foreach (AudioClip a in tracks) {
			sources.Add(gameObject.AddComponent<AudioSource>());
			sources[sources.Count-1].clip = tracks[sources.Count-1];
			// d is the sum of the earlier track lengths, so each track starts as the previous one
			// ends.
			if (d == 0) {
				sources[sources.Count-1].Play();
			}
			else {
				sources[sources.Count-1].PlayDelayed(d);
			}

			d += tracks[sources.Count-1].length;
		}

		playing = 0;
	}

	void Loop () {
		float d = 0f;
		// Starts at index 1, so track 0 is not replayed.
		for (int k = 1; k < tracks.Length; k++) {
			if (d == 0) {
				sources[k].Play();
			}
			else {
				sources[k].PlayDelayed(d);
			}
			
			d += tracks[k].length;
		}
		loop++;
	}

	void Update () {
		float d = 0f;
		for (int i = 0; i < sources.Count; i++) {
			d += sources[i].time;
			// A nonzero time marks a newly sounding source. Sources 1, 3 and 5 map to levelIndex
			// 0, 1 and 2.
			if (sources[i].time != 0 && i != playing) {
				playing = i;
				if (playing == 1 || playing == 3 || playing == 5) {
					levelIndex = Mathf.FloorToInt(playing/2f);
					SceneManager.LoadScene("Game");
				}
				else if (playing == 2) {
					SceneManager.LoadScene("Intro2");
				}
				else if (playing == 4) {
					SceneManager.LoadScene("Intro3");
				}
				else if (playing == 6) {
					SceneManager.LoadScene("Intro4");
				}
			}
		}

		// d sums the time of every source, so zero means none is playing.
		if (d == 0f && playing == 6) {
			Loop ();
		}
	}

	public void MegaStop () {
		for (int i = 0; i < sources.Count; i++) {
			sources[i].Stop ();
		}
		loop = score = playing = 0;
		sources = new List<AudioSource>();
		Destroy (this);
		Destroy (gameObject);
	}
}
