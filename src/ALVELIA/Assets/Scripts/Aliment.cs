/*
 * A falling food item that picks a random variant when it is created and then moves down every
 * frame. If a Parasite-tagged collider catches it, its value is added to the score. If it falls
 * past the bottom, its value is subtracted. Both score changes are scaled by the TrackMan loop
 * count.
 */
using UnityEngine;

public class Aliment : MonoBehaviour {

	public Sprite[] sprites;
	public int[] values;
	public float[] speeds;

	[HideInInspector]
	public int index;

	private Game game;
	private TrackMan TRACKMAN;
	private SFXMan sfx;

	private float modifier;
	
	void Awake () {
		game = GameObject.Find("Scripts").GetComponent<Game>();
		TRACKMAN = FindObjectOfType<TrackMan>();
		sfx = GameObject.Find("SFXMan").GetComponent<SFXMan>();
		modifier = 1f;
		if (TRACKMAN != null) {
			if (TRACKMAN.loop > 0) {
				// Each loop adds 10% fall speed; loop 2 gives a modifier of 1.2.
				modifier = 1f + .1f*TRACKMAN.loop;
			}
		}

		// index selects matching entries in sprites, values and speeds, so values and speeds need
		// at least as many entries as sprites.
		index = Random.Range(0, sprites.Length);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[index];
	}

	void Update () {
		// There is no Time.deltaTime scaling, so speeds are units per frame.
		transform.Translate(new Vector3(0, -speeds[index] * modifier));
		if (transform.position.y < -1.65f) {
			sfx.plouf();
			// The score change is value times (loop+1): value 3 on loop 1 subtracts 6.
			game.AddToScore(-values[index]*(TRACKMAN.loop+1));
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.tag == "Parasite") {
			sfx.nomnom();
			game.AddToScore(values[index]*(TRACKMAN.loop+1));
			Destroy(gameObject);
		}
	}
	
}
