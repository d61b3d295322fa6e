/*
 * Drives one mission scene from loading to result. Start zeroes the kill counter that
 * EnemyDamage.Die increments and sets up the ad libraries. Update runs a loading screen of up to
 * six seconds and shows the story panel once. It then compares enemyDied with totalEnemy and
 * completeEnemy, or reads FPSPlayer.isMissionFailed, to pick an ending, which OnLevelEnd turns
 * into saved progress, a result panel and one ad. Level flags also activate waves from Enemies at
 * set kill counts. The public methods serve the pause, result and story buttons and undo a pause
 * through Time.timeScale and AudioListener.pause.
 */
using UnityEngine;
using StartApp;
using admob;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {

	public bool isMissionComplete;
	public bool isMissionFailed;
	/// <summary>
	/// Static so each EnemyDamage can add to it without a reference; statics outlive scene loads,
	/// so Start must zero it for every mission or restart.
	/// </summary>
	public static int enemyDied = 0;
	/// <summary>
	/// Reaching this count starts the objective and extraction messages before the mission ends.
	/// </summary>
	public int totalEnemy;
	/// <summary>
	/// Reaching this count ends the mission straight away and skips the message sequence.
	/// </summary>
	public int completeEnemy;

	/// <summary>
	/// OnLevelEnd clears this after its first ad, because OnLevelEnd then runs every frame.
	/// </summary>
	public bool adBool = true;
	public GameObject PausePanel;
	public GameObject MissionCompletePanel;
	public GameObject MissionFailedPanel;
	public float missionCompleteTime;

	public bool isLoading = true;
	public GameObject loadingPanel;
	public float loadingTimer;
	public Image loadingBar;

	public bool storyPanelOnce = true;
	public GameObject storyPanel;

	public GameObject objectiveCompleteText;
	public GameObject objectiveExtractionText;

	public GameObject levelLoadFadeObj;
	public bool fadeInstantiate = true;
	/// <summary>
	/// Seconds since enemyDied reached totalEnemy; it sets the timing of the objective messages.
	/// </summary>
	public float ObjectComplete;
	bool missionObjectiveComplete;

	public GameObject[] Enemies;

	public bool level03;
	public bool level05;
	public bool level06;
	public bool level07;
	public bool level08;
	public bool level09;
	public bool level10;
	public bool isAttackingChk = true;

	// Use this for initialization
	void Start () {
		enemyDied = 0;
		admob.Admob.Instance().removeNativeBanner("WeaponSelection");
		admob.Admob.Instance().removeNativeBanner("MainMenu");

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		StartAppWrapper.init();
		StartAppWrapper.loadAd ();
		
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.fetch("default");
		// Removed again in OnDestroy, so a closed interstitial only reaches the live manager.
		Admob.Instance().interstitialEventHandler += onInterstitialEvent;
		admob.Admob.Instance().initAdmob("BannerId", "YOUR_ADMOB_INTERSTITIAL_ID");
		admob.Admob.Instance().loadInterstitial();

	}
	
	// Update is called once per frame
	void Update () {
		if (isLoading) {
			loadingPanel.SetActive (true);
			AudioListener.pause = true;
			// loadingTimer runs to just past six seconds, and the bar shows it as a fraction:
			// after 3 s it is half full.
			if (loadingTimer <= 6) {
			loadingTimer += Time.deltaTime;
				if (adBool) {
					if (admob.Admob.Instance ().isInterstitialReady ()) {
						admob.Admob.Instance ().showInterstitial ();
					}
				}
			// An Admob interstitial that closes also clears isLoading, through
			// onInterstitialEvent.
			if (loadingTimer > 6) {
				
				isLoading = false;
			}
		}
			loadingBar.fillAmount = (loadingTimer / 6);
		}
		if (!isLoading) {
			// Runs only on the first frame after loading.
			if (storyPanelOnce) {
				storyPanel.SetActive (true);
				storyPanelOnce = false;
				// Loading has just ended: hide its panel and resume audio once, so a later pause holds.
				loadingPanel.SetActive (false);
				AudioListener.pause = false;
			}
			// A Time.timeScale of 0 freezes the deltaTime-driven timers; Resume sets it back to 1.
			if (Input.GetKey (KeyCode.Escape)) {
				AudioListener.pause = true;
				PausePanel.SetActive (true);
				Time.timeScale = 0;
				AudioListener.pause = true;
			}

			
			// Once enemyDied equals totalEnemy, this block runs every frame until
			// missionObjectiveComplete is set. After 6 s the extraction text replaces the
			// objective text, and at 45 s the objective counts as done.
			if(!missionObjectiveComplete){
		if(enemyDied == totalEnemy)
		{
			isMissionComplete = true;

			objectiveCompleteText.SetActive(true);
		
			// fadeInstantiate keeps the fade object to a single copy, although this code runs
			// every frame.
			if(fadeInstantiate == true){
				Instantiate(levelLoadFadeObj);
				fadeInstantiate = false;
			}

			ObjectComplete += Time.deltaTime;
			
			if(ObjectComplete >= 6)
			{
				objectiveCompleteText.SetActive(false);
				objectiveExtractionText.SetActive(true);
			}
			if(ObjectComplete >= 45){
				objectiveExtractionText.SetActive(false);
				missionObjectiveComplete = true;
			}
		}
	}

		// This check sits outside the block above, so it can end the mission while the message
		// sequence is still running.
		if(enemyDied ==completeEnemy){
			missionObjectiveComplete = true;
			isMissionComplete = true;
		}
		// A failure after the mission is already complete is treated as the normal end, not as a
		// failure.
		if (FPSPlayer.isMissionFailed) {
			if(!isMissionComplete){
			isMissionFailed = true;
			}
			else{
				missionObjectiveComplete = true;
			}
		}
		// While the extraction time runs, OnLevelEnd only saves the level's progress flag; its
		// panels wait for missionObjectiveComplete.
		if (isMissionComplete) {
			if(!missionObjectiveComplete){
				OnLevelEnd();
			}
		}
		// Both endings wait two seconds and then call OnLevelEnd every frame; adBool limits this
		// to one ad.
		if (missionObjectiveComplete || isMissionFailed) {
			objectiveCompleteText.SetActive(false);
			objectiveExtractionText.SetActive(false);
			missionCompleteTime += Time.deltaTime;
			if(missionCompleteTime >= 2){
				OnLevelEnd();
			}
		}
		}

		// Each level flag activates hidden Enemies entries once enemyDied reaches set values:
		// level03 shows entries 0 to 2 after two kills. The check repeats on every frame that the
		// count holds.
		if (level03) {
			
			if (enemyDied == 2) {
				// isAttackingChk clears the shared EnemyControllerScript.isAttacking flag only
				// once per scene, so in levels with two waves the second wave leaves it as it is.
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [0].SetActive(true);
				Enemies [1].SetActive(true);
				Enemies [2].SetActive(true);
			}
		
	}
		if (level05) {
			if (enemyDied == 3) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [0].SetActive(true);
				Enemies [1].SetActive(true);
			}
			if (enemyDied == 5) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [2].SetActive(true);
				Enemies [3].SetActive(true);
				Enemies [4].SetActive(true);
			}
		}
		if (level06) {
			
			if (enemyDied == 5) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [0].SetActive(true);
				Enemies [1].SetActive(true);
				Enemies [2].SetActive(true);
			}
		}
		if (level07) {
			
			if (enemyDied == 6) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [0].SetActive(true);
				Enemies [1].SetActive(true);
			}
		}
		if (level08) {
			if (enemyDied == 4) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [0].SetActive(true);
				Enemies [1].SetActive(true);
			}
			if (enemyDied == 6) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [2].SetActive(true);
				Enemies [3].SetActive(true);
			}
		}
		if (level09) {
			if (enemyDied == 2) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [0].SetActive(true);
				Enemies [1].SetActive(true);
				Enemies [2].SetActive(true);
			}
			if (enemyDied == 5) {
				if (isAttackingChk) {
					EnemyControllerScript.isAttacking = false;
					isAttackingChk = false;
				}
				Enemies [3].SetActive(true);
				Enemies [4].SetActive(true);
				Enemies [5].SetActive(true);
			}
		}
		if (level10) {
				
			if (enemyDied == 4) {
				
				Enemies [0].SetActive(true);
				Enemies [1].SetActive(true);
				Enemies [2].SetActive(true);
				Enemies [3].SetActive(true);
			}
		}

	}
	/// <summary>
	/// Saves completion as the PlayerPrefs key LevelNN set to 1, with NN taken from the scene names
	/// 01 to 09. LevelSelectionManager counts these keys to choose its starting panel.
	/// </summary>
	void OnLevelEnd(){
		if (isMissionComplete) {
			if (Application.loadedLevelName == "01") {
				PlayerPrefs.SetInt ("Level01", 1);
			}
			if (Application.loadedLevelName == "02") {
				PlayerPrefs.SetInt ("Level02", 1);
			}
			if (Application.loadedLevelName == "03") {
				PlayerPrefs.SetInt ("Level03", 1);
			}
			if (Application.loadedLevelName == "04") {
				PlayerPrefs.SetInt ("Level04", 1);
			}
			if (Application.loadedLevelName == "05") {
				PlayerPrefs.SetInt ("Level05", 1);
			}
			if (Application.loadedLevelName == "06") {
				PlayerPrefs.SetInt ("Level06", 1);
			}
			if (Application.loadedLevelName == "07") {
				PlayerPrefs.SetInt ("Level07", 1);
			}
			if (Application.loadedLevelName == "08") {
				PlayerPrefs.SetInt ("Level08", 1);
			}
			if (Application.loadedLevelName == "09") {
				PlayerPrefs.SetInt ("Level09", 1);
			}
		}
		
		// Unity Ads is used when it is ready, otherwise StartApp; adBool is cleared either way.
		if (missionObjectiveComplete) {
			MissionCompletePanel.SetActive (true);
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(360, 100) , admob.AdPosition.TOP_LEFT, 0, "YOUR_ADMOB_NATIVE_BANNER_ID","gameManager");
			if(adBool){
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
					adBool = false;
				} else {
					StartAppWrapper.showAd();
					adBool = false;
				}
			}
		}
		if (isMissionFailed) {
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(360,100) , admob.AdPosition.TOP_LEFT, 0, "YOUR_ADMOB_NATIVE_BANNER_ID" ,"gameManager");
			MissionFailedPanel.SetActive (true);
			if(adBool){
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
					adBool = false;
				} else {
					StartAppWrapper.showAd();
					adBool = false;
				}
			}
		}
	}
	/// <summary>
	/// Tries Heyzap, then Unity Ads, then StartApp, and shows the first that is available before
	/// freezing time.
	/// </summary>
	public void Pause(){
		AudioListener.pause = true;
		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(360,100),admob.AdPosition.TOP_LEFT,0,"YOUR_ADMOB_NATIVE_BANNER_ID","gameManager");
		if (HZInterstitialAd.isAvailable("default")) {
			HZInterstitialAd.show("default");
		} else if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			StartAppWrapper.showAd();
		}
		PausePanel.SetActive (true);
		Time.timeScale = 0;
		AudioListener.pause = true;
	}
	/// <summary>
	/// Time.timeScale outlives a scene load, so it is reset before the current scene reloads.
	/// </summary>
	public void Restart(){
		Time.timeScale = 1;
		admob.Admob.Instance().removeNativeBanner("gameManager");
		AudioListener.pause = false;
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// Leaves timeScale as it is; MainMenuManager.Start sets it back to 1.
	/// </summary>
	public void MainMenu(){
		admob.Admob.Instance().removeNativeBanner("gameManager");
		Application.LoadLevel("MainMenu");
	}
	public void Resume(){
		Time.timeScale = 1;
		admob.Admob.Instance().removeNativeBanner("gameManager");
		PausePanel.SetActive (false);
		AudioListener.pause = false;
	}
	public void Next(){
		Time.timeScale = 1;
		admob.Admob.Instance().removeNativeBanner("gameManager");
		Application.LoadLevel("LevelSelection");
	}
	/// <summary>
	/// Removes the banner named gameManager that Pause and OnLevelEnd show, then hides the story
	/// panel.
	/// </summary>
	public void Skip(){
		admob.Admob.Instance().removeNativeBanner("gameManager");
		storyPanel.SetActive (false);
	}
	void OnDestroy () {
		Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
	}
	/// <summary>
	/// Only the close event is handled. It ends the loading screen early and clears banners left by
	/// the menu scenes.
	/// </summary>
	private void onInterstitialEvent( string eventName, string msg ){
		if ( eventName == AdmobEvent.onAdClosed ){
			isLoading = false;
			admob.Admob.Instance().removeNativeBanner("WeaponSelection");
			admob.Admob.Instance().removeNativeBanner("MainMenu");
		}
	}
}
