/*
 * Runs the main menu: a loading screen of up to six seconds that shows one Admob interstitial if
 * ready, then the sound toggle, quit warning and scene buttons. Closing the interstitial ends
 * loading early and shows a native banner named MainMenu, which the Play, Exit and WeaponSelection
 * buttons and other scenes remove by that name.
 */
using UnityEngine;
using admob;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class MainMenuManager : MonoBehaviour {

	public GameObject soundOn;
	public GameObject soundOff;

	public bool isSoundOn = true;

	public GameObject loadingPanel;
	public bool isLoading = true;
	public bool adBool = true;
	public float loadingTimer;
	public Image loadingBar;
	public GameObject warningPanel;
	// Use this for initialization
	void Start () {
		// Time.timeScale survives scene loads, so a mission left while paused is unfrozen here.
		Time.timeScale = 1;
		admob.Admob.Instance().removeNativeBanner("WeaponSelection");
		admob.Admob.Instance().removeNativeBanner("gameManager");
		Admob.Instance().interstitialEventHandler += onInterstitialEvent;
		
		admob.Admob.Instance().initAdmob("BannerId", "YOUR_ADMOB_INTERSTITIAL_ID");
		admob.Admob.Instance().loadInterstitial();
	}
	
	// Update is called once per frame
	void Update () {

		if (isLoading) {
			loadingPanel.SetActive(true);
			AudioListener.pause = true;
			if (loadingTimer <= 6) {
				loadingTimer += Time.deltaTime;
				if (adBool) {
					if (admob.Admob.Instance ().isInterstitialReady ()) {
						admob.Admob.Instance ().showInterstitial ();
						// Cleared after showing, so the interstitial appears once per visit.
						adBool = false;
					}
				}
				if (loadingTimer > 6) {
					
					isLoading = false;
				}
			}
			loadingBar.fillAmount = (loadingTimer / 6);
		}

		// isSoundOn is applied again every frame, so SoundOnOff only flips the flag and the next
		// frame updates the audio and the icons.
		if (!isLoading) {
			loadingPanel.SetActive(false);
			if(isSoundOn){
				AudioListener.pause = false;
				soundOn.SetActive(true);
				soundOff.SetActive(false);
			}
			if(!isSoundOn){
				AudioListener.pause = true;
				soundOn.SetActive(false);
				soundOff.SetActive(true);
			}
			// Escape opens the same quit warning as Exit; Yes quits and No hides it.
			if (Input.GetKey (KeyCode.Escape)) {
				warningPanel.SetActive(true);
			}
		}
	}
	public void Yes(){
		Application.Quit ();
	}
	public void No(){
		warningPanel.SetActive (false);
	}
	public void Play(){
        admob.Admob.Instance().removeNativeBanner("MainMenu");
        Application.LoadLevel ("LevelSelection");
	}
	public void More(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
	}
	public void Rate(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.swat.commando.assault");
	}
	public void SoundOnOff(){
		isSoundOn = !isSoundOn;
	}
	public void Exit(){
        admob.Admob.Instance().removeNativeBanner("MainMenu");
        warningPanel.SetActive (true);
	}
	public void WeaponSelection(){
        admob.Admob.Instance().removeNativeBanner("MainMenu");
        Application.LoadLevel("WeaponSelection");
	}
	void OnDestroy () {
		Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
	}
	private void onInterstitialEvent( string eventName, string msg ){
		if ( eventName == AdmobEvent.onAdClosed ){
			isLoading = false;
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(360, 132), admob.AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_MAINMENU_NATIVE_BANNER_ID","MainMenu");

		}
	}
}
