using UnityEngine;
using UnityEngine.UI;

public class ParkArea : MonoBehaviour {

	public int Earning;// Kazanılan Parayı Tutar 
	public Transform Arrow; // Ok Objesi
	Transform Player; // Oyuncu Objesini Tutar 
	public TriggerDetect[] Triggers; 
	public RCCCarCamera cam; // Oyuncunun kamera Belirtilen kamera Scripte Ulaşıp  Oyuncuyu tutar
	public Transform Target; // Hedef Objeye Bakar 
	public Text TimeT; // Bittiğinde Kaç Saniye Sürdü 
	public Text EarningsT;	// Bittiğinde Kaç Para Kazandı
	float time = 0; // İstanen Sükkanını Sayar 
	bool isFinish = false; // Bitiş Net
	public GameObject FinishPanel; // Biştiğinde Çıkacak Panel 
	public GameObject PlayersPanel; // Oyun içi Paneller 
	public Text FinishStatus; // Çıkan Panelin Uyarı Yazısı
	LanguageSystem languageSystem; // Dili Programala
	bool arrowFalling;
	bool arrowRising;
	bool missionDone;

	void Awake () {
		languageSystem = gameObject.GetComponent<LanguageSystem> ();
	}

	void Start () {
		arrowRising = true;
		if (ADSManager.instance) {
			ADSManager.instance.CreateInterstital ();
		}
	}

	void Update () 
	{
		if (isFinish == false) {
			time = time + Time.deltaTime;
		}

		ArrowAnimation ();

		// The player is looked up lazily from the camera, because the car may not exist yet at
		// Start.
		if (Player) {
			float distance = Vector3.Distance (Player.position, transform.position);
			// Completion is only checked within 40 units of this object.
			if (distance < 40) {
				DetectTrailer ();
			}
		} else if (cam.playerCar) {
			Player = cam.playerCar;
		}
	}

	void DetectTrailer () {
		// missionDone ensures the finish steps and the payout run once.
		if (missionDone == false) {
			// All four markers must report detection at the same moment; the array needs at least
			// four entries.
			if (Triggers [0].isDetect == true && Triggers [1].isDetect == true && Triggers [2].isDetect == true && Triggers [3].isDetect == true) {
				isFinish = true;
				MissionCompleted ();
				missionDone = true;
			}
		}
	}

	void MissionCompleted () { // Bitiş İşlemleri 

		if (ADSManager.instance) {
			ADSManager.instance.ShowInterstital ();
		}

		// Unlocks the next scene index; a level is saved as "Level" plus its scene index.
		PlayerPrefs.SetInt ("Level" + (Application.loadedLevel + 1).ToString (), 1);
		// A level already finished once pays nothing, so money is earned once per level.
		if (PlayerPrefs.GetInt ("Level" + Application.loadedLevel + "finish") == 1) {
			FinishStatus.text = languageSystem.takeData("YOU_CANT_EARN_MONEY_FROM");
			Earning = 0;
			// Pauses the game behind the finish panel.
			Time.timeScale = 0;
			PlayersPanel.SetActive (false);
			FinishPanel.SetActive (true);
			TimeT.text = ((int)time).ToString ();
			EarningsT.text = "$" + Earning;

		} else 
		{
			FinishStatus.text = string.Empty;
			Time.timeScale = 0;
			PlayersPanel.SetActive (false);
			FinishPanel.SetActive (true);
			TimeT.text = ((int)time).ToString ();
			EarningsT.text = "$" + Earning;
			MoneySystem.MoneyAddRemove (Earning);
			PlayerPrefs.SetInt ("Level" + Application.loadedLevel + "finish", 1);
		}

		// Labels are set by child order; index 4 is skipped and the panel needs at least six Text
		// children.
		Text[] texts = FinishPanel.GetComponentsInChildren<Text> ();
		texts[0].text = "任务完成";
		texts[1].text = "主菜单";
		texts[2].text = "下一个";
		texts[3].text = "时间";
		texts[5].text = "收益";
	}

	/// <summary>
	/// Moves the arrow up until y reaches 4, then down until below -0.15, and again.
	/// </summary>
	void ArrowAnimation () {
		if (arrowRising == true) {
			if (Arrow.transform.position.y < 4f) {
				Arrow.transform.position = new Vector3 (Arrow.transform.position.x, Mathf.Lerp (Arrow.transform.position.y, Arrow.transform.position.y + 5f, Time.deltaTime * 1.35f), Arrow.transform.position.z);
			} else {
				arrowRising = false;
				arrowFalling = true;
			}
		}

		if (arrowFalling == true) {
			if (Arrow.transform.position.y > -0.15f) {
				Arrow.transform.position = new Vector3 (Arrow.transform.position.x, Mathf.Lerp (Arrow.transform.position.y, Arrow.transform.position.y - 5f, Time.deltaTime * 1.35f), Arrow.transform.position.z);
			} else {
				arrowFalling = false;
				arrowRising = true;
			}
		}
	}
}
