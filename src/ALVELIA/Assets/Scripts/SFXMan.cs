/*
 * Plays sound effects through one AudioSource with PlayOneShot, at volume gain.
 */
using UnityEngine;

public class SFXMan : MonoBehaviour {

	[Range(0f, 10f)]
	public float gain;

	public AudioClip tunnelPopBase;
	public AudioClip[] tunnelPopNotes;

	public AudioClip[] miam;
	public AudioClip ploufoufouf;

	private AudioSource source;

	void Start() {
		source = gameObject.GetComponent<AudioSource>();
	}

	public void tunnelPop (int i) {
		// The index is clamped into the note array: index 7 with 5 notes plays note 4.
		i = Mathf.Clamp(i, 0, tunnelPopNotes.Length-1);
		source.PlayOneShot(tunnelPopNotes[i], gain);
		source.PlayOneShot(tunnelPopBase, gain);
	}

	public void nomnom () {
		source.PlayOneShot(miam[Random.Range(0, miam.Length)], gain);
	}

	public void plouf () {
		// The splash plays 1.5 times as loud as the other effects.
		source.PlayOneShot(ploufoufouf, gain*1.5f);
	}

	public void JustPlay(AudioClip clip) {
		// Plays at default volume, ignoring gain.
		source.PlayOneShot(clip);
	}
}
