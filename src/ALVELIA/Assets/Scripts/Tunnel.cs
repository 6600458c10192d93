/*
 * A spawn tunnel's visual state. Activate turns it white and Vibrate shakes it sideways each
 * physics step. Deactivate greys it and raises it by .5, and by default also stretches y to 2 and
 * plays its pop note.
 */
using UnityEngine;

public class Tunnel : MonoBehaviour {

	private bool vibrate;
	private Vector3 pos;
	private Vector3 offset;

	private SFXMan sfx;

	public int index;

	void Start () {
		// The rest position; FixedUpdate always places the tunnel at pos plus offset.
		pos = transform.position;
		sfx = GameObject.Find("SFXMan").GetComponent<SFXMan>();
	}

	public void Activate () {
		SetColor (Color.white);
		offset = Vector3.zero;
	}

	public void Vibrate () {
		vibrate = true;
	}

	public void Deactivate (bool shoot = true) {
		Color c = Color.white;
		c.r = .8f;
		c.g = c.b = .6f;
		SetColor(c);
		vibrate = false;
		offset = new Vector3(0f, .5f);
		if (shoot) {
			transform.localScale = new Vector3(transform.localScale.x, 2f);
			sfx.tunnelPop(index);
		}
	}

	void SetColor (Color c) {
		SpriteRenderer[] srs = gameObject.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer s in srs) {
			s.color = c;
		}
	}

	void FixedUpdate () {
		if (vibrate) {
			// The shake range of -.15 to .05 leans to the left.
			offset.x = Random.Range(-.15f, .05f);
		}
		transform.position = pos + offset;
	}
}
