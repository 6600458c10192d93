/*
 * Menu input. After one second, a left press (joystick button 4 or the left arrow) loads leftScene
 * and a right press (button 5 or the right arrow) loads rightScene, each only if enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputAndLoad : MonoBehaviour {

	public bool useLeft;
	public bool useRight;

	public string leftScene;
	public string rightScene;

	private bool ready;

	void Start () {
		ready = false;
		// Presses made in the first second after Start are ignored.
		Invoke ("ReadyNow", 1f);
	}

	void ReadyNow () {
		ready = true;
	}

	void Update () {
		if (!ready) {
			return;
		}

		if (useLeft) {
			if (Input.GetKeyDown(KeyCode.JoystickButton4) || Input.GetKeyDown("left")) {
				SceneManager.LoadScene(leftScene);
				// Returning here stops a right press in the same frame from loading a second
				// scene.
				return;
			}
		}

		if (useRight) {
			if (Input.GetKeyDown(KeyCode.JoystickButton5) || Input.GetKeyDown("right")) {
				SceneManager.LoadScene(rightScene);
			}
		}
	}
	
}
