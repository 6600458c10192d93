// The host's part: the scenes that the scripts load and the prefabs that they instantiate, built in code.
// Art is missing: sprites are blank, named after what they show; clips have only a name and a length.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static readonly AudioClip[] tracks = {
		Clip("intro 1", 3f), Clip("level 1", 56f), Clip("intro 2", 3f), Clip("level 2", 56f), Clip("intro 3", 3f), Clip("level 3", 56f), Clip("intro 4", 3f)
	};
	static GameObject[] levels;
	static GameObject parasite, food, ground;

	public static void Register () {
		Host.scenes["Title"] = () => {
			Music("title", 8f, true);
			Menu(null, "Intro1");
		};
		Host.scenes["Intro1"] = () => {
			Add<TrackMan>("TrackMan").tracks = tracks;
			Intro(0);
		};
		Host.scenes["Intro2"] = () => Intro(2);
		Host.scenes["Intro3"] = () => Intro(4);
		Host.scenes["Intro4"] = () => Intro(6);
		Host.scenes["Game"] = Game;
		Host.scenes["GameOverHost"] = () => GameOver("the host is dead");
		Host.scenes["GameOverParasite"] = () => GameOver("the parasite is dead");
	}

	static void Game () {
		if (levels == null) {
			levels = new[] { Level(0f, -2.4f, 2.4f), Level(1f, -3f, 3f, -1f), Level(0f, -4f, 4f, -2f, 2f) };
			parasite = new GameObject("Parasite") { tag = "Parasite" };
			parasite.transform.position = new Vector3(0f, -1.2f);
			parasite.AddComponent<Collider2D>().size = new Vector3(.8f, .6f);
			parasite.AddComponent<Animator>().clips["move"] = new[] { (.04f, "Move"), (.08f, "EndMove") };
			parasite.AddComponent<Parasite>();
			food = new GameObject("Food");
			food.AddComponent<SpriteRenderer>();
			food.AddComponent<Collider2D>().size = new Vector3(.4f, .4f);
			Aliment a = food.AddComponent<Aliment>();
			a.sprites = new[] { Blank("apple"), Blank("cake") };
			a.values = new[] { 1, 2 };
			a.speeds = new[] { .05f, .07f };
			ground = new GameObject("Ground");
			ground.AddComponent<SpriteRenderer>().sprite = Blank("ground");
			Host.Prefab(parasite);
			Host.Prefab(food);
			Host.Prefab(ground);
		}
		Game game = Add<Game>("Scripts");
		game.maxScore = 30;
		game.levels = levels;
		game.parasiteGO = parasite;
		game.alimentGO = food;
		game.hostIcon = Icon("Host icon", false).gameObject;
		game.parasiteIcon = Icon("Parasite icon", true).gameObject;
		GameObject sfx = new GameObject("SFXMan");
		sfx.AddComponent<AudioSource>();
		SFXMan s = sfx.AddComponent<SFXMan>();
		s.gain = 1f;
		s.tunnelPopBase = Clip("pop", .3f);
		s.tunnelPopNotes = new[] { "do", "re", "mi", "fa", "sol" }.Select(n => Clip(n, .3f)).ToArray();
		s.miam = new[] { Clip("miam 1", .3f), Clip("miam 2", .3f) };
		s.ploufoufouf = Clip("ploufoufouf", .5f);
		Add<ScoreHand>("Score hand").amplitude = 60f;
		Add<WaveScale>("Wave 1");
		Add<WaveScale>("Wave 2");
		ScaleBackPlus frame = Add<ScaleBackPlus>("Score frame");
		frame.scaleX = frame.scaleY = true;
		frame.xTo = frame.yTo = 1f;
		frame.transform.localScale = new Vector3(1.3f, .7f);
		PlacePrefab place = Add<PlacePrefab>("Ground placeholder");
		place.prefab = ground;
		place.transform.SetParent(new GameObject("Scenery").transform);
	}

	static ScoreScaling Icon (string name, bool usePositive) {
		ScoreScaling s = Add<ScoreScaling>(name);
		s.start = 1f;
		s.delta = .5f;
		s.usePositive = s.canGoBack = usePositive;
		s.gameObject.AddComponent<ScaleBack>();
		return s;
	}

	// a level: tunnels above the parasite's holes, one hole under each, made out of x order
	static GameObject Level (params float[] xs) {
		GameObject level = new GameObject("Level " + xs.Length);
		level.AddComponent<Level>();
		foreach (float x in xs) {
			GameObject t = Child("Tunnel", level, x, 2.5f);
			t.tag = "Tunnel";
			t.AddComponent<Tunnel>().index = xs.Count(o => o < x);
			Child("Tunnel sprite", t, x, 2.5f).AddComponent<SpriteRenderer>().sprite = Blank("tunnel");
			Child("Hole", level, x, -1.2f).tag = "ParasiteHole";
		}
		return Host.Prefab(level);
	}

	static void Intro (int track) {
		Add<Cutscene>("Cutscene").refTrack = tracks[track];
		Add<Image>("Bar").fillAmount = 0f;
	}

	static void GameOver (string text) {
		AudioClip track = Music(text, 4f, false);
		CutsceneAlt c = Add<CutsceneAlt>("Cutscene");
		c.track = track;
		c.delayInSeconds = track.length - .5f;
		c.nextScene = "Title";
		Add<Image>("Bar").fillAmount = 0f;
		Menu("Title", "Intro1");
	}

	static AudioClip Music (string name, float length, bool loop) {
		StartTrack s = Add<StartTrack>("Music");
		s.track = Clip(name, length);
		s.loop = loop;
		return s.track;
	}

	static void Menu (string left, string right) {
		InputAndLoad i = Add<InputAndLoad>("Input");
		i.useLeft = left != null;
		i.leftScene = left;
		i.useRight = true;
		i.rightScene = right;
	}

	static T Add<T> (string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	static GameObject Child (string name, GameObject parent, float x, float y) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y);
		g.transform.SetParent(parent.transform);
		return g;
	}

	static AudioClip Clip (string name, float length) { return new AudioClip { name = name, length = length }; }

	static Sprite Blank (string name) { return new Sprite { name = name }; }
}
