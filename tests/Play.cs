using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test loads its scene through the example's scene code and runs frames as the engine does;
/// what the ad stand-ins and Application say on the console is kept in log.
/// </summary>
public abstract class Play {
	protected readonly StringWriter log = new StringWriter ();

	protected Play () {
		foreach (string tag in new string[] { "MainMenu", "gameManager" }) {
			admob.Admob.Instance ().removeNativeBanner (tag);
		}
		Console.SetOut (log);
		Engine.buildList = Scenes.buildList;
		Engine.sceneMaker = Scenes.Make;
		Engine.keysHeld.Clear ();
		Time.timeScale = 1;
		AudioListener.pause = false;
		for (int i = 1; i <= 10; i++) {
			PlayerPrefs.SetInt ("Level" + i.ToString ("00"), 0);
		}
	}

	/// <summary>
	/// Loads the scene; its scripts start on the next frame.
	/// </summary>
	protected static void Load (string scene) {
		Application.LoadLevel (scene);
		Engine.RunFrame ();
	}

	/// <summary>
	/// Loads a mission and runs its first frame, in which the interstitial closes and loading ends.
	/// </summary>
	protected static GameManager Mission () {
		Load ("01");
		Engine.RunFrame ();
		return Scenes.gameManager;
	}

	protected static void Run (float seconds) {
		for (int i = 0; i < Math.Round (seconds / Engine.fixedStep); i++) {
			Engine.RunFrame ();
		}
	}

	protected static GameObject Spawned (string name) {
		return Engine.objects.FirstOrDefault (obj => obj.name == name + "(Clone)");
	}

	/// <summary>
	/// Whether the stand-in last said the tagged native banner was shown rather than removed.
	/// </summary>
	protected bool BannerShown (string tag) {
		string text = log.ToString ();
		return text.LastIndexOf ("native banner " + tag + " shown") > text.LastIndexOf ("native banner " + tag + " removed");
	}

	protected int Said (string line) {
		return Regex.Matches (log.ToString (), Regex.Escape (line)).Count;
	}
}
