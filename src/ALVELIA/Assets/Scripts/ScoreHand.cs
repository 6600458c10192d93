/*
 * Rotates a dial hand about z by the score ratio times amplitude; a positive score turns it
 * clockwise.
 */
using UnityEngine;

public class ScoreHand : MonoBehaviour {

	public float amplitude;
	private Game game;

	void Start () {
		game = GameObject.Find("Scripts").GetComponent<Game>();
	}

	void Update () {
		transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -game.GetScoreRatio()*amplitude));
	}
}
