/*
 * Moves the player between parasite holes. Left and right presses queue up to two target hole
 * indices, wrapping around at the ends, and each target sets the Animator move flag. Move commits
 * the target index and EndMove clears the flag. No further target leaves the queue until EndMove
 * runs. LateUpdate snaps x to the current hole every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Parasite : MonoBehaviour {

	private int xPos;
	private int xPosNew;
	private List<int> xPosQueue;

	private Game game;

	void Start () {
		game = GameObject.Find("Scripts").GetComponent<Game>();
		xPos = 0;
		xPosNew = 0;
		xPosQueue = new List<int>();
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.JoystickButton4) || Input.GetKeyDown("left")) {
			int l = xPos;
			// Steps are relative to the last queued target, so two quick left presses from hole 2
			// queue 1 and then 0.
			if (xPosQueue.Count > 0) {l = xPosQueue[xPosQueue.Count-1];}
			l--;
			if (l < 0) {
				// Left from hole 0 wraps to the last hole.
				l = game.currentLevel.parasiteHoles.Count-1;
			}
			// At most two pending targets are kept, with no duplicates.
			if (!xPosQueue.Contains(l) && xPosQueue.Count < 2) {
				xPosQueue.Add (l);
			}
		}
		else if (Input.GetKeyDown(KeyCode.JoystickButton5) || Input.GetKeyDown("right")) {
			int r = xPos;
			if (xPosQueue.Count > 0) {r = xPosQueue[xPosQueue.Count-1];}
			r++;
			if (r >= game.currentLevel.parasiteHoles.Count) {
				r = 0;
			}
			if (!xPosQueue.Contains(r) && xPosQueue.Count < 2) {
				xPosQueue.Add (r);
			}
		}

		// A target equal to the current hole is dropped without animating.
		if (!GetComponent<Animator>().GetBool("move") && xPosQueue.Count > 0) {
			if (xPosQueue[0] != xPos) {
				xPosNew = xPosQueue[0];
				GetComponent<Animator>().SetBool("move", true);
			}
			xPosQueue.RemoveAt(0);
		}
	}

	void LateUpdate () {
		Vector3 pos = transform.position;
		// Only x follows the hole; y is left unchanged.
		pos.x = game.currentLevel.parasiteHoles[xPos].x;
		transform.position = pos;
	}

	void Move () {
		xPos = xPosNew;
	}

	void EndMove () {
		GetComponent<Animator>().SetBool("move", false);
	}
	
}
