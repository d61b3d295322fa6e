/*
 * Main hands Scenes' build list and scene maker to the engine before the first load, because each
 * load calls that maker with the loaded scene's name. It then drives the game only through
 * Engine.RunFrame, RunUntil and direct calls on the scripts that Scenes keeps. After each step it
 * reads those same static references and prints them, and a later scene load replaces them, so
 * each step reads what that scene just made.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: loads MainMenu as the engine would and plays one mission through as a player would,
/// printing each step and what came back. The engine's log (Debug.Log) goes to standard error.
/// </summary>
public static class Program {

	public static void Main () {
		Engine.buildList = Scenes.buildList;
		Engine.sceneMaker = Scenes.Make;
		Application.LoadLevel ("MainMenu");
		// A scene asked for is made at the end of a frame, and its scripts start in the frame
		// after.
		Engine.RunFrame ();

		RunUntil (() => !Scenes.mainMenu.isLoading, 10);
		Say ("Main menu: loading ended at bar " + Scenes.mainMenu.loadingBar.fillAmount.ToString ("F2") + ", loading panel " + On (Scenes.mainMenu.loadingPanel));

		Scenes.mainMenu.Play ();
		Engine.RunFrame ();
		Engine.RunFrame ();
		Say ("Play: " + Application.loadedLevelName + " shows card 1 " + On (Scenes.levelSelection.Levels [0]) + ", start button " + On (Scenes.levelSelection.startMission) + ", lock " + On (Scenes.levelSelection.levellock));

		Scenes.levelSelection.play ();
		Engine.RunFrame ();
		RunUntil (() => Scenes.gameManager.storyPanel.activeSelf, 10);
		Say ("Start mission: scene " + Application.loadedLevelName + " loaded, story panel " + On (Scenes.gameManager.storyPanel) + ", audio paused " + AudioListener.pause);

		for (int i = 0; i < 3; i++) {
			Scenes.story.Next ();
		}
		Say ("Next three times: story panel " + On (Scenes.gameManager.storyPanel));

		RunUntil (() => EnemyControllerScript.isAttacking, 60);
		Say ("Guards patrol until one spots the player at " + Scenes.guards [0].transform.position + ": attacking " + EnemyControllerScript.isAttacking);

		RunUntil (() => Scenes.guards [0].isShooting && Scenes.guards [1].isShooting, 30);
		// Read before the wait so the condition compares against the hit points the player had
		// when both guards began firing.
		float hitPoints = Scenes.player.hitPoints;
		RunUntil (() => Scenes.player.hitPoints < hitPoints, 10);
		Say ("Guards close in to " + Scenes.guards [1].transform.position + " and fire: player hit points " + hitPoints + " -> " + Scenes.player.hitPoints);

		Scenes.guards [0].GetComponent<EnemyDamage> ().ApplyDamage (100);
		Engine.RunFrame ();
		Say ("Shoot guard 1: kills " + GameManager.enemyDied + ", objective text " + On (Scenes.gameManager.objectiveCompleteText));

		Scenes.barrel.ApplyDamage (100);
		Engine.RunFrame ();
		Say ("Shoot the barrel by guard 2: kills " + GameManager.enemyDied + ", barrel gone " + !Scenes.barrel);

		RunUntil (() => Scenes.gameManager.MissionCompletePanel.activeSelf, 10);
		Say ("Mission complete panel " + On (Scenes.gameManager.MissionCompletePanel) + ", Level01 saved " + PlayerPrefs.GetInt ("Level01"));

		Scenes.gameManager.Next ();
		Engine.RunFrame ();
		Engine.RunFrame ();
		Say ("Next: " + Application.loadedLevelName + " shows card 2 " + On (Scenes.levelSelection.Levels [1]) + ", start button " + On (Scenes.levelSelection.startMission) + ", lock " + On (Scenes.levelSelection.levellock));
	}

	/// <summary>
	/// Runs frames until done or seconds have passed; says whether it is done.
	/// </summary>
	public static bool RunUntil (Func<bool> done, float seconds) {
		// Time here grows by fixedStep each frame whatever Time.timeScale is, so 10 seconds means
		// at most 500 frames, and a condition already met runs none.
		for (float t = 0; t < seconds && !done (); t += Engine.fixedStep) {
			Engine.RunFrame ();
		}
		// Checked again after the loop so that running out of time returns false.
		return done ();
	}

	static string On (GameObject obj) {
		return obj.activeSelf ? "on" : "off";
	}

	static void Say (string step) {
		Console.WriteLine ("> " + step);
	}
}
