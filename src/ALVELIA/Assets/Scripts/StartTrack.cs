/*
 * Adds an AudioSource on Awake and plays track once, or loops it when loop is set.
 */
using UnityEngine;

public class StartTrack : MonoBehaviour {

	public AudioClip track;
	public bool loop;

	void Awake () {
		AudioSource source = gameObject.AddComponent<AudioSource>();
		if (!loop) {
			source.PlayOneShot (track);
		} else {
			source.clip = track;
			source.loop = true;
			source.Play();
		}
	}
	
}
