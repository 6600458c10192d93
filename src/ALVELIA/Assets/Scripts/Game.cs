/*
 * Runs one round. It instantiates the level chosen by TrackMan.levelIndex, builds a random spawn
 * sequence lasting about SESSION seconds, and walks through it with timed Invoke calls. For each
 * entry, the tunnel is activated, Tell vibrates it one beat (UT) before the drop, and then Spawn
 * drops an aliment and activates the next tunnel. The score lives on the persistent TrackMan.
 * AddToScore clamps it, pops an icon, and loads a game-over scene when either bound is reached.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public int maxScore;
	public GameObject[] levels;
	public GameObject parasiteGO;
	public GameObject alimentGO;

	[HideInInspector]
	public Level currentLevel;
	[HideInInspector]
	public Transform levelTransform;

	public GameObject hostIcon;
	public GameObject parasiteIcon;

	private Transform alimentsTransform;

	/// <summary>
	/// One beat in seconds; every delay is a whole number of beats.
	/// </summary>
	private float UT = .375f;
	/// <summary>
	/// Round length in seconds.
	/// </summary>
	private float SESSION = 54;
	private int START_DELAY = 4;

	private int seqIndex;
	private System.Collections.Generic.List<SpawnData> sequence;

	private TrackMan TRACKMAN;

	void Awake () {
		TRACKMAN = FindObjectOfType<TrackMan>();

		GameObject lvl = GameObject.Instantiate(levels[TRACKMAN.levelIndex], Vector3.zero, Quaternion.identity) as GameObject;
		levelTransform = lvl.transform;
		currentLevel = lvl.GetComponent<Level>();
	}

	void Start () {
		alimentsTransform = new GameObject("Aliments").transform;
		Transform parasite = (GameObject.Instantiate(parasiteGO, new Vector3(0f, parasiteGO.transform.position.y), Quaternion.identity) as GameObject).transform;
		if (levelTransform != null) {
			alimentsTransform.SetParent(levelTransform);
			parasite.SetParent(levelTransform);
		}

		// Must run before GenerateSequence, because SpawnData draws indices from
		// spawnPointsGO.Count.
		currentLevel.ListElements();

		GenerateSequence();
		seqIndex = 0;
		GameObject sp = currentLevel.spawnPointsGO[sequence[seqIndex].spawnPoint];
		sp.GetComponent<Tunnel>().Activate();

		// With START_DELAY 4, Tell runs after 3 beats (1.125 s) and the first drop comes one beat
		// later.
		if (START_DELAY > 1) {
			Invoke ("Tell", (START_DELAY-1)*UT);
		} else if (START_DELAY == 1) {
			Tell();
		} else {
			Spawn();
		}
	}

	void Tell () {
		Invoke("Spawn", UT);

		GameObject sp2 = currentLevel.spawnPointsGO[sequence[seqIndex].spawnPoint];
		sp2.GetComponent<Tunnel>().Vibrate();
	}

	void Spawn () {
		GameObject sp = currentLevel.spawnPointsGO[sequence[seqIndex].spawnPoint];
		GameObject al = GameObject.Instantiate(alimentGO, sp.transform.position, Quaternion.identity) as GameObject;
		al.transform.SetParent(alimentsTransform);

		sp.GetComponent<Tunnel>().Deactivate();

		// d is read before seqIndex advances, so it is the gap in beats after this drop.
		int d = sequence[seqIndex].delay;
		seqIndex++;
		if (seqIndex >= sequence.Count) {
			Invoke ("Cut", d*UT);
		} else {
			sp = currentLevel.spawnPointsGO[sequence[seqIndex].spawnPoint];
			sp.GetComponent<Tunnel>().Activate();
			// Same dispatch as in Start: d of 3 waits 2 beats and then vibrates, while d of 1
			// vibrates immediately.
			if (d > 1) {
				Invoke ("Tell", (d-1)*UT);
			} else if (d == 1) {
				Tell();
			} else {
				Spawn();
			}
		}
	}

	void Cut () {
	}

	public void AddToScore (int s) {
		TRACKMAN.score += s;
		TRACKMAN.score = Mathf.Clamp(TRACKMAN.score, -maxScore, maxScore);

		// Mathf.Sign returns 1 for zero, so s of 0 pops the parasite icon.
		if (Mathf.Sign(s) > 0f) {
			parasiteIcon.transform.localScale = new Vector3(1.5f, 1.5f);
		}
		else {
			hostIcon.transform.localScale = new Vector3(1.5f, 1.5f);
		}
		// Clamping makes the score land exactly on a bound; +maxScore means the host lost.
		if (Mathf.Abs(TRACKMAN.score) == maxScore) {
			GameOver(TRACKMAN.score == maxScore);
		}
	}

	void GameOver (bool deadHost) {
		TRACKMAN.MegaStop();
		if (deadHost) {
			UnityEngine.SceneManagement.SceneManager.LoadScene("GameOverHost");
		}
		else {
			UnityEngine.SceneManagement.SceneManager.LoadScene("GameOverParasite");
		}
	}

	public float GetScoreRatio () {
		// A score of -5 with maxScore 20 gives -0.25.
		float ampl = Mathf.Abs((float) TRACKMAN.score) / maxScore;
		float sig = Mathf.Sign((float) TRACKMAN.score);
		return Mathf.Clamp(ampl*sig, -1f, 1f);
	}

	void GenerateSequence () {
		float len = START_DELAY*UT;
		sequence = new System.Collections.Generic.List<SpawnData>();
		// Each entry adds 1 to 4 beats (Random.Range excludes 5) until the running length reaches
		// SESSION.
		while (len < SESSION) {
			int nb = Random.Range(1,5);
			sequence.Add(new SpawnData(nb, currentLevel.spawnPointsGO.Count));
			len += nb*UT;
		}

		// Trims the overshoot from the last delay: len 54.375 gives d = 1.
		int d = Mathf.FloorToInt((len - SESSION) / UT);
		sequence[sequence.Count-1].delay -= d;
	}
}
