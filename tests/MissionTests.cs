/*
 * Checks how scene "01"'s GameManager runs a mission: loading and the story panel, pausing by
 * button or Escape with its ads, restarting and leaving, and ending in success or failure from
 * kills or the player's death. GameManager.enemyDied, EnemyControllerScript.isAttacking and
 * FPSPlayer.isMissionFailed are read on their types, so tests set or read them directly. The order
 * of the ads is read from where their lines first appear in log.
 */
using UnityEngine;
using Xunit;

public class MissionTests : Play {

	/// <summary>
	/// 100 damage kills each guard; the frame after it lets GameManager see the new kill count.
	/// </summary>
	static void KillBothGuards () {
		foreach (EnemyControllerScript guard in Scenes.guards) {
			guard.GetComponent<EnemyDamage> ().ApplyDamage (100);
		}
		Engine.RunFrame ();
	}

	[Fact]
	public void MissionLoadingEndsWhenTheInterstitialClosesThenTheStoryShows () {
		// Mission has already run the frame in which the interstitial closes, so loading is over
		// and the story is showing.
		GameManager game = Mission ();
		Assert.Equal (1, Said ("Admob: interstitial shown"));
		Assert.False (game.isLoading);
		Assert.False (game.loadingPanel.activeSelf);
		Assert.False (AudioListener.pause);
		Assert.True (game.storyPanel.activeSelf);
	}

	[Fact]
	public void MissionWithoutAnAdLoadsForSixSecondsThenShowsTheStoryOnce () {
		Load ("01");
		GameManager game = Scenes.gameManager;
		// Cleared before the scripts start, so loading runs for six seconds and the story panel
		// appears only after it.
		game.adBool = false;
		Run (3);
		Assert.True (game.loadingPanel.activeSelf);
		Assert.True (AudioListener.pause);
		Assert.Equal (0.5, game.loadingBar.fillAmount, 2);
		Assert.False (game.storyPanel.activeSelf);
		Run (3.1f);
		Assert.False (game.loadingPanel.activeSelf);
		Assert.False (AudioListener.pause);
		Assert.True (game.storyPanel.activeSelf);
		// The panel is checked only after a further second has run.
		game.Skip ();
		Run (1);
		Assert.False (game.storyPanel.activeSelf);
	}

	[Fact]
	public void StoryNextSlidesEachImageAndClosesAtTotalImagesAndSkipCloses () {
		Mission ();
		StorryLineScrip story = Scenes.story;
		// Each Next slides the current image left of x = 0 and shows the next one; the third Next
		// closes the panel, and Skip closes it even after it has been opened again.
		story.Next ();
		Assert.True (story.image1.transform.position.x < 0);
		Assert.True (story.image2.activeSelf);
		story.Next ();
		Assert.True (story.image2.transform.position.x < 0);
		Assert.True (story.image3.activeSelf);
		Assert.True (story.storyPanel.activeSelf);
		story.Next ();
		Assert.False (story.storyPanel.activeSelf);
		story.storyPanel.SetActive (true);
		story.Skip ();
		Assert.False (story.storyPanel.activeSelf);
	}

	[Fact]
	public void EscapePausesTheMissionAndItsAudioUntilResume () {
		GameManager game = Mission ();
		Engine.keysHeld.Add (KeyCode.Escape);
		Engine.RunFrame ();
		// Escape is released after one frame, so only that frame sees it.
		Engine.keysHeld.Clear ();
		// Run counts frames, not scaled time, so frames still run while timeScale is 0.
		Run (1);
		Assert.True (game.PausePanel.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.True (AudioListener.pause);
		game.Resume ();
		Engine.RunFrame ();
		Assert.False (game.PausePanel.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void PauseButtonShowsHeyzapThenUnityAdsThenStartApp () {
		GameManager game = Mission ();
		game.Pause ();
		Run (1);
		Assert.True (AudioListener.pause);
		Assert.True (BannerShown ("gameManager"));
		game.Resume ();
		game.Pause ();
		game.Resume ();
		game.Pause ();
		// heyzap at 0 or above proves its line is there, and because unityAds is greater,
		// StartApp's index must be greater still, so a missing StartApp line (-1) fails the check.
		string text = log.ToString ();
		int heyzap = text.IndexOf ("Heyzap: interstitial default shown");
		int unityAds = text.IndexOf ("Unity Ads: ad shown");
		Assert.True (0 <= heyzap && heyzap < unityAds && unityAds < text.IndexOf ("StartApp: ad shown"));
		Assert.True (game.PausePanel.activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseMenuRestartsOrLeavesTheMission () {
		GameManager game = Mission ();
		game.Pause ();
		game.Restart ();
		Engine.RunFrame ();
		Assert.Equal ("01", Application.loadedLevelName);
		// The old manager is destroyed by the reload, so the next call uses Scenes.gameManager,
		// which belongs to the new scene.
		Assert.False (game);
		Assert.Equal (1, Time.timeScale);
		Scenes.gameManager.MainMenu ();
		Engine.RunFrame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Mission ().Next ();
		Engine.RunFrame ();
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void KillingTotalEnemyRunsTheExtractionThenCompletesTheMission () {
		GameManager game = Mission ();
		// One kill is enough here to start the extraction, unlike the two-kill path in the next
		// test.
		Scenes.guards [0].GetComponent<EnemyDamage> ().ApplyDamage (100);
		Engine.RunFrame ();
		Assert.True (game.objectiveCompleteText.activeSelf);
		Assert.NotNull (Spawned ("LevelLoadFade"));
		Run (6);
		Assert.False (game.objectiveCompleteText.activeSelf);
		Assert.True (game.objectiveExtractionText.activeSelf);
		// Counted from the kill, extraction text is still up at 44.9 seconds and gone by 47.2,
		// when the complete panel shows.
		Run (38.9f);
		Assert.True (game.objectiveExtractionText.activeSelf);
		Run (2.3f);
		Assert.False (game.objectiveExtractionText.activeSelf);
		Assert.True (game.MissionCompletePanel.activeSelf);
		Assert.True (BannerShown ("gameManager"));
		Run (1);
		// Exactly one ad, from Unity Ads or StartApp, and level 1 is saved as done.
		Assert.Equal (1, Said ("Unity Ads: ad shown") + Said ("StartApp: ad shown"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level01"));
	}

	[Fact]
	public void KillingCompleteEnemyCompletesTheMissionTwoSecondsLater () {
		GameManager game = Mission ();
		KillBothGuards ();
		// The panel appears between 1.9 and 2.1 seconds after both kills, without the objective
		// text.
		Run (1.9f);
		Assert.False (game.MissionCompletePanel.activeSelf);
		Run (0.2f);
		Assert.True (game.MissionCompletePanel.activeSelf);
		Assert.False (game.objectiveCompleteText.activeSelf);
	}

	[Fact]
	public void EnemyFireKillsThePlayerAndTheFailedPanelShowsTwoSecondsLater () {
		GameManager game = Mission ();
		// At 1 hit point the first hit kills; the player's hit points must stop at 0.
		Scenes.player.hitPoints = 1;
		Assert.True (Program.RunUntil (() => FPSPlayer.isMissionFailed, 10));
		Assert.Equal (0, Scenes.player.hitPoints);
		Run (1.9f);
		Assert.False (game.MissionFailedPanel.activeSelf);
		Run (0.2f);
		Assert.True (game.MissionFailedPanel.activeSelf);
		Assert.False (game.MissionCompletePanel.activeSelf);
	}

	[Fact]
	public void PlayerDeathAfterTheMissionIsCompleteStillCountsAsSuccess () {
		GameManager game = Mission ();
		KillBothGuards ();
		// The mission is already complete when the player dies, so after 2.1 seconds the complete
		// panel shows and the failed panel does not.
		Scenes.player.ApplyDamage (100, null, false);
		Run (2.1f);
		Assert.True (game.MissionCompletePanel.activeSelf);
		Assert.False (game.MissionFailedPanel.activeSelf);
	}

	[Fact]
	public void KillThresholdSwitchesOnTheWaveAndClearsTheAttackingFlagOnce () {
		GameManager game = Mission ();
		game.level03 = true;
		// The three waves start inactive, so their becoming active comes from the kills.
		game.Enemies = new GameObject[] { new GameObject ("Wave1"), new GameObject ("Wave2"), new GameObject ("Wave3") };
		foreach (GameObject enemy in game.Enemies) {
			enemy.SetActive (false);
		}
		EnemyControllerScript.isAttacking = true;
		KillBothGuards ();
		Assert.All (game.Enemies, enemy => Assert.True (enemy.activeSelf));
		Assert.False (EnemyControllerScript.isAttacking);
		// Setting the flag again and running a frame shows it is cleared only once.
		EnemyControllerScript.isAttacking = true;
		Engine.RunFrame ();
		Assert.True (EnemyControllerScript.isAttacking);
	}

	[Fact]
	public void Level10WaveLeavesTheAttackingFlag () {
		GameManager game = Mission ();
		game.level10 = true;
		game.Enemies = new GameObject[] { new GameObject ("Wave1"), new GameObject ("Wave2"), new GameObject ("Wave3"), new GameObject ("Wave4") };
		game.Enemies [3].SetActive (false);
		EnemyControllerScript.isAttacking = true;
		// The kill count is set directly, and with level10 set a frame switches on Enemies[3] but
		// leaves the flag set.
		GameManager.enemyDied = 4;
		Engine.RunFrame ();
		Assert.True (game.Enemies [3].activeSelf);
		Assert.True (EnemyControllerScript.isAttacking);
	}
}
