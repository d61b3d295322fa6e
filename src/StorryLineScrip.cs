/*
 * Steps through a story panel of up to three images. Each Next call shifts the current image left
 * and shows the next, and the panel hides once count reaches totalImages or three.
 */
using UnityEngine;

public class StorryLineScrip : MonoBehaviour {

	public GameObject image1;
	public GameObject image2;
	public GameObject image3;
	public bool image1M;
	public bool image2M;
	int count;
	public GameObject storyPanel;
	public int totalImages;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Skip(){
		storyPanel.SetActive (false);
	}
	public void Next(){
		count = count + 1;
		if (count == totalImages) {
			storyPanel.SetActive (false);
		}
		else{
		if(count == 1){
		// The shift scales with the frame time at the click: 220 * 65 / 60 is about 238 units at
		// 60 frames per second.
		image1.transform.position -= Vector3.right * 220 * 65 * Time.deltaTime;
		image2.SetActive(true);
		}
		if(count == 2){
		image2.transform.position -= Vector3.right * 220 * 65 * Time.deltaTime;
		image3.SetActive(true);
		}
		if(count == 3){
		image3.transform.position -= Vector3.right * 220 * 65 * Time.deltaTime;
		storyPanel.SetActive(false);
			}
		}
	}
}
