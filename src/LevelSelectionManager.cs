/*
 * Chooses which level panel to show on the selection screen. Start counts the PlayerPrefs keys
 * Level01 to Level10 that equal 1, which GameManager.OnLevelEnd writes on completion, and uses
 * that count as the index of the first panel in Levels. Backword and Forward then move the index
 * one step at a time. After every move, the same switch decides whether startMission or levellock
 * is visible for the new index, and the arrows hide at the ends so count stays within 0 to 9. play
 * loads a scene by a build index derived from count.
 */
using UnityEngine;
using admob;

public class LevelSelectionManager : MonoBehaviour {
	/// <summary>
	/// Index of the visible Levels entry; play also uses it to pick the scene.
	/// </summary>
	int count;
	/// <summary>
	/// Number of completed-level keys found in Start.
	/// </summary>
	int levelcount;
	public GameObject[] Levels;
	
	public GameObject backword;
	public GameObject forward;
	int levelUnlockCount;
	public GameObject startMission;
	public GameObject levellock;
	// Use this for initialization
	void Start () {
		// Time.timeScale survives scene loads, so it is set back to 1 in case a paused scene led
		// here.
		Time.timeScale = 1;
		// Clears native banners that other scenes showed under these names, such as MainMenu from
		// MainMenuManager and gameManager from GameManager.
		admob.Admob.Instance().removeNativeBanner("WeaponSelection");
		admob.Admob.Instance().removeNativeBanner("MainMenu");
		admob.Admob.Instance().removeNativeBanner("gameManager");

		// Keys are counted, not checked in sequence. With Level01 and Level02 set, levelcount is 2
		// and Levels[2] opens, the panel after the two finished ones.
		if (PlayerPrefs.GetInt ("Level01") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level02") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level03") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level04") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level05") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level06") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level07") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level08") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level09") == 1) {
			levelcount = levelcount+1;
		}
		if (PlayerPrefs.GetInt ("Level10") == 1) {
			levelcount = levelcount+1;
		}
		if (levelUnlockCount > 0) {
			count = levelUnlockCount;
		} 
		else {
			count = 0;
		}
		count = levelcount;
		// Levels needs an entry at every index count can take, from 0 up to the number of keys
		// set.
		Levels [count].SetActive (true);
		// Panel 0 is always playable, and panel n from 1 to 9 is playable only when key LevelNN is
		// set; panel 3, for example, checks Level03. Any other count matches no case and leaves
		// both objects as they were.
		switch(count)
		{
		case 0:{
			startMission.SetActive(true);
			levellock.SetActive(false);
			}
			break;
		case 1:{
			if(PlayerPrefs.GetInt ("Level01") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 2:{
			if(PlayerPrefs.GetInt ("Level02") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 3:{
			if(PlayerPrefs.GetInt ("Level03") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 4:{
			if(PlayerPrefs.GetInt ("Level04") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 5:{
			if(PlayerPrefs.GetInt ("Level05") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 6:{
			if(PlayerPrefs.GetInt ("Level06") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 7:{
			if(PlayerPrefs.GetInt ("Level07") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 8:{
			if(PlayerPrefs.GetInt ("Level08") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 9:{
			if(PlayerPrefs.GetInt ("Level09") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		}
		// The back arrow hides at index 0 and the forward arrow at 9, which keeps Backword and
		// Forward from stepping outside 0 to 9.
		if (count <= 0) {
			backword.SetActive (false);
			forward.SetActive (true);
		} 
		else if (count >= 9) {
			forward.SetActive (false);
			backword.SetActive (true);
		} 
		else {
			forward.SetActive (true);
			backword.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape goes straight to the main menu scene.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}
	}
	/// <summary>
	/// Steps back one panel. count is lowered first, so count + 1 is the panel being hidden, and
	/// the back arrow is hidden at 0 so count does not go below it.
	/// </summary>
	public void Backword(){
		count = count - 1;
		Levels [count + 1].SetActive (false);
		Levels [count].SetActive (true);
		// Same lock rule as in Start, applied to the new index.
		switch(count)
		{
		case 0:{
			startMission.SetActive(true);
			levellock.SetActive(false);
		}
			break;
		case 1:{
			if(PlayerPrefs.GetInt ("Level01") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 2:{
			if(PlayerPrefs.GetInt ("Level02") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 3:{
			if(PlayerPrefs.GetInt ("Level03") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 4:{
			if(PlayerPrefs.GetInt ("Level04") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 5:{
			if(PlayerPrefs.GetInt ("Level05") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 6:{
			if(PlayerPrefs.GetInt ("Level06") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 7:{
			if(PlayerPrefs.GetInt ("Level07") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 8:{
			if(PlayerPrefs.GetInt ("Level08") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 9:{
			if(PlayerPrefs.GetInt ("Level09") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		}
		// Refreshes the arrows for the new index, as in Start.
		if (count <= 0) {
			backword.SetActive (false);
			forward.SetActive (true);
		} 
		else if (count >= 9) {
			forward.SetActive (false);
			backword.SetActive (true);
		} 
		else {
			forward.SetActive (true);
			backword.SetActive (true);
		}

	}
	/// <summary>
	/// Steps forward one panel and hides count - 1 after the increment; the forward arrow is hidden
	/// at 9, so count does not go beyond it.
	/// </summary>
	public void Forward(){
		count = count + 1;
		Levels [count - 1].SetActive (false);
		Levels [count].SetActive (true);
		// Same lock rule as in Start, applied to the new index.
		switch(count)
		{
		case 0:{
			startMission.SetActive(true);
			levellock.SetActive(false);
		}
			break;
		case 1:{
			if(PlayerPrefs.GetInt ("Level01") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 2:{
			if(PlayerPrefs.GetInt ("Level02") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 3:{
			if(PlayerPrefs.GetInt ("Level03") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 4:{
			if(PlayerPrefs.GetInt ("Level04") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 5:{
			if(PlayerPrefs.GetInt ("Level05") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 6:{
			if(PlayerPrefs.GetInt ("Level06") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 7:{
			if(PlayerPrefs.GetInt ("Level07") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 8:{
			if(PlayerPrefs.GetInt ("Level08") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		case 9:{
			if(PlayerPrefs.GetInt ("Level09") == 1){
				startMission.SetActive(true);
				levellock.SetActive(false);
			}
			else{
				startMission.SetActive(false);
				levellock.SetActive(true);
			}
		}
			break;
		}
		if (count <= 0) {
			backword.SetActive (false);
			forward.SetActive (true);
		} 
		else if (count >= 9) {
			forward.SetActive (false);
			backword.SetActive (true);
		} 
		else {
			forward.SetActive (true);
			backword.SetActive (true);
		}
	}
	/// <summary>
	/// Scenes load by build index with an offset of 3, so panel 0 loads index 3 and panel 9 loads
	/// index 12.
	/// </summary>
	public void play(){
		Application.LoadLevel (count + 3);
	}
	/// <summary>
	/// Same destination as the Escape key in Update.
	/// </summary>
	public void Back(){
		Application.LoadLevel ("MainMenu");
	}
}
