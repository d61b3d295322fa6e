/*
 * Checks the main menu and level selection scenes: the interstitial and loading bar, the sound
 * toggle, the menu buttons and Escape, and which level card is shown, locked or unlocked from the
 * saved levels. Results are read from activeSelf, from Application.loadedLevelName after the frame
 * in which a requested load takes place, and from console lines counted by Said and BannerShown.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	/// <summary>
	/// The extra frame after Load lets the scene's scripts start before the manager is returned.
	/// </summary>
	static MainMenuManager MainMenu () {
		Load ("MainMenu");
		Engine.RunFrame ();
		return Scenes.mainMenu;
	}

	static LevelSelectionManager LevelSelection () {
		Load ("LevelSelection");
		Engine.RunFrame ();
		return Scenes.levelSelection;
	}

	/// <summary>
	/// Each level is stored as 1 under a two-digit key, so 3 becomes "Level03": the same keys that
	/// Play's constructor sets to 0 for levels 1 to 10.
	/// </summary>
	static void SaveLevels (params int[] levels) {
		foreach (int level in levels) {
			PlayerPrefs.SetInt ("Level" + level.ToString ("00"), 1);
		}
	}

	[Fact]
	public void MainMenuShowsTheInterstitialOnceAndItsCloseEndsLoading () {
		MainMenuManager menu = MainMenu ();
		Run (1);
		Assert.False (menu.isLoading);
		Assert.False (menu.loadingPanel.activeSelf);
		Assert.True (menu.soundOn.activeSelf);
		Assert.Equal (1, Said ("Admob: interstitial shown"));
		Assert.True (BannerShown ("MainMenu"));
		// Loading the mission must not show the menu banner again, so its count stays at 1.
		Mission ();
		Assert.Equal (1, Said ("native banner MainMenu shown"));
	}

	[Fact]
	public void MainMenuWithoutAnAdLoadsForSixSecondsWithAudioPaused () {
		Load ("MainMenu");
		// adBool is cleared after Load, so the scene's scripts start without it; at 3 of the 6
		// seconds the bar is half full (0.5, checked to two decimals).
		Scenes.mainMenu.adBool = false;
		Run (3);
		Assert.True (Scenes.mainMenu.loadingPanel.activeSelf);
		Assert.True (AudioListener.pause);
		Assert.Equal (0.5, Scenes.mainMenu.loadingBar.fillAmount, 2);
		Run (3.1f);
		Assert.False (Scenes.mainMenu.loadingPanel.activeSelf);
		Assert.False (AudioListener.pause);
		Assert.Equal (0, Said ("Admob: interstitial shown"));
	}

	[Fact]
	public void SoundToggleSwapsIconsAndPausesAudioOnTheNextFrame () {
		MainMenuManager menu = MainMenu ();
		// Both the pause and the icon swap are checked only after a frame has run.
		menu.SoundOnOff ();
		Engine.RunFrame ();
		Assert.True (AudioListener.pause);
		Assert.True (menu.soundOff.activeSelf);
		Assert.False (menu.soundOn.activeSelf);
		menu.SoundOnOff ();
		Engine.RunFrame ();
		Assert.False (AudioListener.pause);
		Assert.True (menu.soundOn.activeSelf);
	}

	[Fact]
	public void MainMenuButtonsWarnQuitOpenStorePagesAndLoadScenes () {
		MainMenuManager menu = MainMenu ();
		// Exit opens the warning and removes the banner: BannerShown is false when "removed" was
		// logged after the last "shown".
		menu.Exit ();
		Assert.True (menu.warningPanel.activeSelf);
		Assert.False (BannerShown ("MainMenu"));
		menu.No ();
		Assert.False (menu.warningPanel.activeSelf);
		// Escape stays held from here to the end of the test, and one frame with it held opens the
		// warning again.
		Engine.keysHeld.Add (KeyCode.Escape);
		Engine.RunFrame ();
		Assert.True (menu.warningPanel.activeSelf);
		menu.Yes ();
		menu.More ();
		menu.Rate ();
		Assert.Equal (1, Said ("Application: quit"));
		// More and Rate both open the same store page, so the count is 2.
		Assert.Equal (2, Said ("Application: open https://play.google.com/store/"));
		menu.WeaponSelection ();
		Engine.RunFrame ();
		Assert.Equal ("WeaponSelection", Application.loadedLevelName);
		// A fresh menu is loaded for Play, because the previous call had already moved to
		// WeaponSelection.
		MainMenu ().Play ();
		Engine.RunFrame ();
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionOpensAtTheCardAfterTheSavedLevels () {
		// Levels[k] is the card for level k + 1; in these tests the card shown is the one whose
		// index equals the number of saved levels, here 2.
		SaveLevels (1, 2);
		LevelSelectionManager cards = LevelSelection ();
		Assert.True (cards.Levels [2].activeSelf);
		Assert.False (cards.Levels [0].activeSelf);
		Assert.True (cards.startMission.activeSelf);
		Assert.False (cards.levellock.activeSelf);
		Assert.True (cards.forward.activeSelf && cards.backword.activeSelf);
	}

	[Fact]
	public void LevelSelectionLocksACardWhosePreviousLevelIsNotSaved () {
		// Level 2 is not saved, so card 2 (level 3) opens locked, with no start button.
		SaveLevels (1, 3);
		LevelSelectionManager cards = LevelSelection ();
		Assert.True (cards.Levels [2].activeSelf);
		Assert.False (cards.startMission.activeSelf);
		Assert.True (cards.levellock.activeSelf);
	}

	[Fact]
	public void LevelSelectionHidesTheArrowAtEachEnd () {
		LevelSelectionManager cards = LevelSelection ();
		Assert.False (cards.backword.activeSelf);
		Assert.True (cards.forward.activeSelf);
		// The scene is loaded again so the new saves are read; nine saved levels open Levels[9],
		// the last card, which hides the forward arrow.
		SaveLevels (1, 2, 3, 4, 5, 6, 7, 8, 9);
		cards = LevelSelection ();
		Assert.True (cards.Levels [9].activeSelf);
		Assert.False (cards.forward.activeSelf);
		Assert.True (cards.backword.activeSelf);
	}

	[Fact]
	public void BrowsingShowsTheNextOrPreviousCardWithItsLock () {
		LevelSelectionManager cards = LevelSelection ();
		// Card 1 is locked because Level01 was never saved.
		cards.Forward ();
		Assert.False (cards.Levels [0].activeSelf);
		Assert.True (cards.Levels [1].activeSelf);
		Assert.True (cards.levellock.activeSelf);
		Assert.False (cards.startMission.activeSelf);
		Assert.True (cards.backword.activeSelf && cards.forward.activeSelf);
		cards.Backword ();
		Assert.False (cards.Levels [1].activeSelf);
		Assert.True (cards.Levels [0].activeSelf);
		Assert.True (cards.startMission.activeSelf);
		Assert.False (cards.backword.activeSelf);
	}

	[Fact]
	public void PlayOpensTheCardsMissionAndBackOrEscapeLeave () {
		// Card 0 loads scene "01", which is at index 3 of the build list.
		LevelSelection ().play ();
		Engine.RunFrame ();
		Assert.Equal ("01", Application.loadedLevelName);
		Assert.Equal (3, Application.loadedLevel);
		LevelSelection ().Back ();
		Engine.RunFrame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		LevelSelection ();
		// With Escape held, a frame in level selection returns to the main menu, as the Back
		// button does.
		Engine.keysHeld.Add (KeyCode.Escape);
		Engine.RunFrame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
