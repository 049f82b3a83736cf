/*
 * Runs one level's session. On load it reorders the truck list, turns on each truck whose saved
 * selection flag is set, and points the car camera and horn at it. Each frame it plays the horn
 * while the UI button is held and fades it out once released. The pause, restart, main-menu and
 * next buttons switch the panels and show or hide ads. They set Time.timeScale back to 1 before a
 * scene load so a paused scene isn't carried into the next one frozen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public AudioSource HornAudioSorce;							// Horn audio source.
	public RCCUIController HornButton;							// Any button to control the horn, active when scene start.
	public RCCCarCamera Camera;
	public GameObject Loading;
	public GameObject Pause;
	public GameObject PlayerUI;
	public bool isStart= false;
	public GameObject ReadsBuss;
	/// <summary>
	/// True while no horn fade is pending, so a release starts only one fade coroutine.
	/// </summary>
	private bool hornReleased=true;

	public List<GameObject> Trucks = new List<GameObject>();

	void Awake(){
		// Rotates slots 2..5 so that 2 gets old 3, 3 gets old 4, 4 gets old 5, and 5 gets old 2.
		// The entries are read first because each write overwrites a slot a later line still
		// needs. Requires at least six entries.
		GameObject third = Trucks [2];
		GameObject fourth = Trucks [3];
		GameObject fifth = Trucks [4];
		GameObject sixth = Trucks [5];
		Trucks [5] = third;
		Trucks [4] = sixth;
		Trucks [3] = fifth;
		Trucks [2] = fourth;
	}

	void Start(){

		AdmobPlugin.CreateInterstitial ("ca-app-pub-0000000000000000/0000000000", false);

		// The preference key counts from 1, so "Truck" + i + "isSelected" picks Trucks[i - 1].
		for (int i = 1; i <= 6; i++) {
			if (PlayerPrefs.GetInt ("Truck" + i + "isSelected") == 1) {
				Trucks [i - 1].SetActive (true);
				Camera.playerCar = Trucks [i - 1].transform;
				// Must follow the playerCar assignment, because ChangeVehicle searches that
				// transform's children.
				ChangeVehicle ();
			}
		}


		Loading.GetComponentInChildren<Text>().text= "加载中...";
		// Needs at least four Text components under Pause; labels are assigned in the order
		// GetComponentsInChildren returns them.
		Text[] myTexts = Pause.GetComponentsInChildren<Text> ();
		myTexts [0].text = "继续游戏";
		myTexts [1].text = "重新开始";
		myTexts [2].text = "主菜单";
		myTexts [3].text = "暂停";
	}
	
	/// <summary>
	/// Takes the horn AudioSource from a child of the camera's target whose name contains
	/// "HornAudio", then gives it the clip from the last truck's HornAudio child; with no matching
	/// child the earlier source is kept.
	/// </summary>
	public void ChangeVehicle(){

		foreach (Transform child in Camera.playerCar) {
			if (child.name.Contains ("HornAudio")) {
				HornAudioSorce = child.GetComponent<AudioSource> ();
			}
		}

		foreach (Transform child in Trucks[Trucks.Count-1].transform) {
			if (child.name.Contains ("HornAudio")) {
				HornAudioSorce.clip= child.GetComponent<AudioSource> ().clip;
			}
		}

	}

	/// <summary>
	/// Accepts "open", "resume" or "restart"; any other string loads scene 0. A timeScale of 0
	/// freezes scaled time while paused.
	/// </summary>
	public void PauseB(string type){

		if (type == "open") {
			PlayerUI.SetActive (false);
			Pause.SetActive (true);
			Time.timeScale = 0;
			GameObject.Find ("ADS").GetComponent<ADSManager> ().ShowBanner ();
		} else if (type == "resume") {
			PlayerUI.SetActive (true);
			Pause.SetActive (false);
			Time.timeScale = 1;
			GameObject.Find ("ADS").GetComponent<ADSManager> ().HideBanner ();
		} else if (type == "restart") {
			Loading.SetActive (true);
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevel);
			AdmobPlugin.ShowInterstitial ();
			GameObject.Find ("ADS").GetComponent<ADSManager> ().HideBanner ();
		} else {
			Loading.SetActive (true);
			Time.timeScale = 1;
			Application.LoadLevel (0);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// The back key leaves for the main menu; return skips the horn logic for this frame.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)){
			Time.timeScale = 1;
			Application.LoadLevel ("MainMenu");
			return;
		}

		if(HornButton){
			if(HornButton.pressing) {
				// Set every held frame, so a press during a fade brings the volume back to full.
				HornAudioSorce.volume= 1.0f;
				if(!HornAudioSorce.isPlaying){
					HornAudioSorce.loop= true;
					HornAudioSorce.Play();
					// Clearing hornReleased lets release start one fade; release sets it again.
					hornReleased = false;
				}
			}else{
				if (!hornReleased) {
					hornReleased = true;
					StartCoroutine (muteHornAudio ());
				}
			}
		}
		
	}

	public void MainMenuButton(){
		Loading.SetActive (true);
		AdmobPlugin.ShowInterstitial ();
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	/// <summary>
	/// Ten steps of 0.0089 s each lower the volume by 0.1, about 0.09 s in all. On the tenth step
	/// it stops the clip and restores the volume to 1 for the next press. The waits use scaled
	/// time, so the fade stalls while timeScale is 0.
	/// </summary>
	IEnumerator muteHornAudio(){

		for(int i=0; i<10; i++){
			yield return new WaitForSeconds(.0089f);

			HornAudioSorce.volume-=.1f;
			hornReleased = true;

			if(i==9){
				HornAudioSorce.loop= false;
				HornAudioSorce.Stop();
				HornAudioSorce.volume=1.0f;
			}
		}

	}

	/// <summary>
	/// These callbacks only log the interstitial event.
	/// </summary>
	public void FlyMobInterstitialLoaded(){
		Debug.Log ("Loaded");
	}
	public void FlyMobInterstitialFailed(){
		Debug.Log ("Failed");
	}
	public void FlyMobInterstitialShown(){
		Debug.Log ("Shown");
	}
	public void FlyMobInterstitialClicked(){
		Debug.Log ("Clicked");
	}
	public void FlyMobInterstitialClosed(){
		Debug.Log ("Closed");
	}
	public void FlyMobInterstitialExpired(){
		Debug.Log ("Expired");
	}

	public void NextButton(){
		Loading.SetActive (true);
		AdmobPlugin.ShowInterstitial ();
		Time.timeScale = 1;

		// At levels 6, 12, 20 and 25 the run continues only if a later truck is selected. For
		// example, at level 12 it goes to 13 when Truck3, 4 or 5 is set, and otherwise to scene 0.
		if (Application.loadedLevel == 6) {
			if (PlayerPrefs.GetInt ("Truck" + 2 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}
		} else if (Application.loadedLevel == 12) {
			if (PlayerPrefs.GetInt ("Truck" + 3 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}
		} else if (Application.loadedLevel == 20) {
			if (PlayerPrefs.GetInt ("Truck" + 4 + "isSelected") == 1 || PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}
		} else if (Application.loadedLevel == 25) {
			if (PlayerPrefs.GetInt ("Truck" + 5 + "isSelected") == 1) {
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Application.LoadLevel (0);
			}
		} else if (Application.loadedLevel == 30) {
			Application.LoadLevel (0);
		} else {
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}

	/// <summary>
	/// Runs in the editor when gizmos draw and clears isStart.
	/// </summary>
	void OnDrawGizmos(){
		if (isStart == true) {
			isStart = false;
		} 
	}

}
