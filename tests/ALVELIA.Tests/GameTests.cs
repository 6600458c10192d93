// Each test loads play's scenes and runs the real scripts frame by frame, pressing keys as play does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests {
	// drops what earlier tests kept across loads, then loads one of play's scenes
	static void Load (string scene) {
		Scenes.Register();
		foreach (Object o in Object.FindObjectsOfType(typeof(Component))) {
			Object.Destroy(((Component) o).gameObject);
		}
		SceneManager.LoadScene(scene);
		Host.Frame();
	}

	static Game ToGame () {
		Load("Intro1");
		while (Host.Scene != "Game") {
			Host.Frame();
		}
		Frames(2);
		return Object.FindObjectOfType<Game>();
	}

	// what the speakers played while it ran
	static string Heard (Action run) {
		TextWriter console = Console.Out;
		StringWriter heard = new StringWriter();
		Console.SetOut(heard);
		run();
		Console.SetOut(console);
		return heard.ToString();
	}

	// runs frames, pressing a key for the first
	static string Frames (int n, string key = null) {
		return Heard(() => {
			if (key != null) {
				Host.Press(key);
			}
			for (int i = 0; i < n; i++) {
				Host.Frame();
			}
		});
	}

	static TrackMan Music () { return Object.FindObjectOfType<TrackMan>(); }

	static Transform Parasite () { return GameObject.FindGameObjectsWithTag("Parasite")[0].transform; }

	static float Scale (string name) { return GameObject.Find(name).transform.localScale.x; }

	[Fact]
	public void MenusWaitASecondThenLoadTheirScenes () {
		Load("GameOverHost");
		Frames(1, "right");
		Frames(45, "left");
		Assert.Equal("GameOverHost", Host.Scene);
		Frames(5);
		Frames(1, "left");
		Assert.Equal("Title", Host.Scene);
		Frames(52);
		Frames(1, "right");
		Assert.Equal("Intro1", Host.Scene);
	}

	[Fact]
	public void TheTracksLeadThroughTheLevelsThenLoop () {
		Load("Intro1");
		TrackMan music = Music();
		string seen = "", shown = Host.Scene;
		for (int f = 0; f < 10000 && (music.loop == 0 || shown != "Game"); f++) {
			Host.Frame();
			music.score = 0;
			if (Host.Scene != shown) {
				shown = Host.Scene;
				seen += (shown == "Game" ? "Game " + music.levelIndex : shown) + ", ";
			}
		}
		Assert.Equal("Game 0, Intro2, Game 1, Intro3, Game 2, Intro4, Game 0, ", seen);
		Assert.Equal(1, music.loop);
	}

	[Fact]
	public void TheIntroBarFillsAStepABeat () {
		Load("Intro1");
		Image bar = GameObject.Find("Bar").GetComponent<Image>();
		Frames(30);
		Assert.Equal(.75f / Scenes.tracks[0].length, bar.fillAmount, 4);
		Frames(37);
		Assert.Equal(1.5f / Scenes.tracks[0].length, bar.fillAmount, 4);
	}

	[Fact]
	public void TheGameOverCutsceneFillsItsBarThenGoesToTitle () {
		Load("GameOverHost");
		int frames = 0;
		for (; frames < 200 && Host.Scene == "GameOverHost"; frames++) {
			Assert.True(frames < 150 || GameObject.Find("Bar").GetComponent<Image>().fillAmount > .5f);
			Host.Frame();
		}
		Assert.Equal("Title", Host.Scene);
		Assert.InRange(frames * Host.dt, 3.45f, 3.6f);
	}

	[Fact]
	public void ARoundLightsShakesAndShootsTunnelsFor54Seconds () {
		Game game = ToGame();
		Level level = game.currentLevel;
		Assert.Equal(level.spawnPoints.OrderBy(p => p.x), level.spawnPoints);
		Assert.Equal(level.spawnPoints.Select(p => p.x), level.spawnPointsGO.Select(t => t.transform.position.x));
		Assert.Equal(level.parasiteHoles.OrderBy(p => p.x), level.parasiteHoles);
		AudioClip[] notes = Object.FindObjectOfType<SFXMan>().tunnelPopNotes;
		float last = 0f;
		int shaking = 0;
		for (int f = 1; f < 3000 && Host.Scene == "Game"; f++) {
			int lit = level.spawnPointsGO.FindIndex(t => t.GetComponentsInChildren<SpriteRenderer>()[0].color.g == 1f);
			Assert.True(lit >= 0 || f * Host.dt > 52f);
			string heard = Frames(1);
			Music().score = 0;
			if (lit < 0 || Host.Scene != "Game") {
				continue;
			}
			Tunnel tunnel = level.spawnPointsGO[lit].GetComponent<Tunnel>();
			shaking += tunnel.transform.position.x != level.spawnPoints[lit].x ? 1 : 0;
			if (heard.Contains("sound: pop")) {
				Aliment food = Object.FindObjectsOfType(typeof(Aliment)).Cast<Aliment>().Last();
				Assert.InRange(food.transform.position.x - level.spawnPoints[lit].x, -.15f, .05f);
				Assert.Contains("sound: " + notes[tunnel.index].name, heard);
				Assert.InRange(shaking, 17, 20);
				Assert.InRange(f * Host.dt - last, last == 0f ? 1.46f : .37f, last == 0f ? 1.54f : 1.54f);
				shaking = 0;
				last = f * Host.dt;
			}
		}
		Assert.InRange(last, 52.4f, 55f);
		Assert.Equal("Intro2", Host.Scene);
	}

	[Fact]
	public void TheParasiteMovesHoleToHoleThroughItsMoveClip () {
		Game game = ToGame();
		Transform parasite = Parasite();
		Func<int> hole = () => game.currentLevel.parasiteHoles.FindIndex(h => h.x == parasite.position.x);
		Frames(1, "right");
		Assert.Equal(0, hole());
		Frames(1);
		Assert.Equal(1, hole());
		Frames(10, "left");
		Frames(10, "left");
		Assert.Equal(2, hole());
		// four presses in a row: two wait in the queue, the fourth is dropped
		foreach (string key in new[] { "right", "left" }) {
			Frames(1, key);
			Frames(1, key);
			Frames(1, key);
			Frames(20, key);
		}
		Assert.Equal(2, hole());
	}

	[Fact]
	public void FoodEatenFeedsTheParasiteAndFoodMissedTheHost () {
		Game game = ToGame();
		TrackMan music = Music();
		music.loop = 1;
		Vector3 parasite = Parasite().position;
		Aliment food = (Object.Instantiate(game.alimentGO, parasite + new Vector3(0f, 1f), Quaternion.identity) as GameObject).GetComponent<Aliment>();
		int value = food.values[food.index] * 2;
		Frames(1);
		Assert.Equal(parasite.y + 1f - food.speeds[food.index] * 1.1f, food.transform.position.y, 4);
		Assert.Contains("sound: miam", Frames(15));
		Assert.Equal(value, music.score);
		food = (Object.Instantiate(game.alimentGO, new Vector3(-parasite.x, -1.6f), Quaternion.identity) as GameObject).GetComponent<Aliment>();
		value -= food.values[food.index] * 2;
		Assert.Contains("sound: ploufoufouf", Frames(2));
		Assert.Equal(value, music.score);
	}

	[Fact]
	public void ReachingMaxScoreEndsTheGameAndTheMusic () {
		foreach (int side in new[] { 1, -1 }) {
			Game game = ToGame();
			Music().loop = 1;
			Music().score = side * (game.maxScore - 1);
			Vector3 parasite = Parasite().position;
			Object.Instantiate(game.alimentGO, side > 0 ? parasite + new Vector3(0f, .3f) : new Vector3(-parasite.x, -1.6f), Quaternion.identity);
			Frames(3);
			Assert.Equal(side > 0 ? "GameOverHost" : "GameOverParasite", Host.Scene);
			Assert.Null(GameObject.Find("TrackMan"));
		}
	}

	[Fact]
	public void TheScoreTurnsTheHandAndScalesTheIcons () {
		Game game = ToGame();
		Music().score = game.maxScore / 2;
		Frames(1);
		Assert.Equal(-.5f * GameObject.Find("Score hand").GetComponent<ScoreHand>().amplitude, GameObject.Find("Score hand").transform.localRotation.eulerAngles.z);
		Assert.Equal(1.25f, Scale("Parasite icon"));
		Assert.Equal(1f, Scale("Host icon"));
		Music().score = game.maxScore / 6;
		Frames(1);
		Assert.Equal(1f + .5f / 6f, Scale("Parasite icon"), 4);
		Music().score = -game.maxScore / 2;
		Frames(1);
		Assert.Equal(1.25f, Scale("Host icon"));
		Music().score = -game.maxScore / 6;
		Frames(1);
		Assert.True(Scale("Host icon") > 1.2f);
		game.AddToScore(-1);
		Assert.Equal(1.5f, Scale("Host icon"));
		Frames(1);
		Assert.InRange(Scale("Host icon"), 1.4f, 1.46f);
		Frames(40);
		Assert.Equal(1f, Scale("Host icon"));
	}

	[Fact]
	public void TheSceneryMovesAndPlays () {
		ToGame();
		Transform wave = GameObject.Find("Wave 1").transform;
		float low = 2f, high = 0f;
		for (int i = 0; i < 400; i++) {
			Host.Frame();
			low = Math.Min(low, wave.localScale.y);
			high = Math.Max(high, wave.localScale.y);
		}
		Assert.InRange(low, .9f, .96f);
		Assert.InRange(high, .99f, 1.05f);
		Assert.Equal(new Vector3(1f, 1f), GameObject.Find("Score frame").transform.localScale);
		Assert.Null(GameObject.Find("Ground placeholder"));
		Assert.Equal("Scenery", GameObject.Find("Ground").transform.parent.gameObject.name);
		Assert.Contains("sound: intro 1", Heard(() => Object.FindObjectOfType<SFXMan>().JustPlay(Scenes.tracks[0])));
		Assert.Contains("sound: the host is dead", Heard(() => Load("GameOverHost")));
		Load("Title");
		Frames(450);
		Assert.InRange(GameObject.Find("Music").GetComponent<AudioSource>().time, .9f, 1.1f);
	}

	[Fact]
	public void SingletonFindsTheInstanceOrMakesOneKeptAcrossLoads () {
		Load("Intro1");
		Assert.Same(Music(), Singleton<TrackMan>.Instance);
		Load("Title");
		SFXMan made = Singleton<SFXMan>.Instance;
		SceneManager.LoadScene("Intro1");
		Frames(1);
		Assert.Equal("Intro1", Host.Scene);
		Assert.Same(made, Object.FindObjectOfType<SFXMan>());
		Assert.Equal("(singleton) SFXMan", made.gameObject.name);
	}
}
