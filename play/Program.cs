// ALVELIA's host: loads "Title" and runs frames in real time, 50 a second. The left and right arrows press
// "left" and "right" for the next frame, Escape quits. Prints each scene as it loads and a status line a beat.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
SceneManager.LoadScene("Title");
string shown = null;
Stopwatch clock = Stopwatch.StartNew();
for (long f = 1; ; f++) {
	while (!Console.IsInputRedirected && Console.KeyAvailable) {
		ConsoleKey key = Console.ReadKey(true).Key;
		if (key == ConsoleKey.Escape) {
			return;
		}
		Host.Press(key == ConsoleKey.LeftArrow ? "left" : key == ConsoleKey.RightArrow ? "right" : "");
	}
	Host.Frame();
	if (Host.Scene != shown) {
		shown = Host.Scene;
		Console.WriteLine("== " + shown + ": " + string.Join(", ", Object.FindObjectsOfType(typeof(Component)).Select(c => ((Component) c).gameObject.name).Distinct()));
	}
	string status = f * 4 / 75 != (f - 1) * 4 / 75 ? Status() : "";
	if (status != "") {
		Console.WriteLine(status);
	}
	Thread.Sleep((int) Math.Max(0, f * 20 - clock.ElapsedMilliseconds));
}

static string Status () {
	Game game = Object.FindObjectOfType<Game>();
	GameObject bar = GameObject.Find("Bar");
	if (game == null) {
		return bar == null ? "" : "bar " + (int) (bar.GetComponent<Image>().fillAmount * 100) + "%";
	}
	Level level = game.currentLevel;
	if (level.parasiteHoles.Count == 0) {
		return "";
	}
	int lit = level.spawnPointsGO.FindIndex(t => t.GetComponentsInChildren<SpriteRenderer>()[0].color.g == 1f);
	float x = GameObject.FindGameObjectsWithTag("Parasite")[0].transform.position.x;
	return "score " + Object.FindObjectOfType<TrackMan>().score + "/" + game.maxScore
		+ (lit < 0 ? " | no tunnel lit" : " | tunnel " + lit + " lit" + (level.spawnPointsGO[lit].transform.position.x != level.spawnPoints[lit].x ? ", shaking" : ""))
		+ " | parasite at hole " + level.parasiteHoles.FindIndex(h => h.x == x) + " of " + level.parasiteHoles.Count
		+ " | food at " + string.Join(" ", Object.FindObjectsOfType(typeof(Aliment)).Select(a => ((Aliment) a).transform.position).Select(p => "(" + p.x.ToString("0.0") + ", " + p.y.ToString("0.0") + ")"));
}
