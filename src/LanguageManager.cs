/*
 * Fills the UI labels of the main menu (scene 0) or of a level from localized strings. It looks
 * each key up through the LanguageSystem on the same GameObject. Start does this automatically
 * only outside scene 0; in the menu the public ChangeTexts must be called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {

	[System.Serializable]
	public class MainMenu{
		public Text MissionsCompletedT;
		public Text GarageT;
		public Text ShareFacebookT;
		public Text WatchVideoT;
		public Text LanguageT;
		public Text PriceT;
		public Text LoadingT;
		public Text[] Back;
		public Text[] FreeMoneyT;
		public Text[] MoneyT;
		public Text[] MissionsT;
		public Text[] SettingsT;
	}


	[System.Serializable]
	public class Level{
		public Text PausedT;
		public Text RestartT;
		public Text ResumeT;
		public Text MissionCompletedT;
		public Text TimeT;
		public Text EarningsT;
		public Text NextT;
		public Text LoadingT;
		public Text[] MainMenuT;
	}


	private LanguageSystem languageSystem;
	public MainMenu mainMenu;
	public Level level;

	void Awake(){
		// LanguageSystem must sit on this same GameObject, or every lookup fails.
		languageSystem = this.gameObject.GetComponent<LanguageSystem> ();
	}

	void Start () {
		// Start runs after every Awake in the scene has finished, so LanguageSystem has already
		// loaded its file.
		if (Application.loadedLevel != 0) {
			ChangeTexts ();
		}
	}
	
	/// <summary>
	/// Array fields may hold any number of labels, and each one gets the same key; an empty array
	/// just sets nothing.
	/// </summary>
	public void ChangeTexts(){

		// Change Texts in MainMenu
		if (Application.loadedLevel == 0) {
			// The key's text gets " :" appended after it.
			mainMenu.MissionsCompletedT.text = languageSystem.takeData("MISSIONS_COMPLETED") + " :";
			mainMenu.GarageT.text = languageSystem.takeData("GARAGE");
			mainMenu.ShareFacebookT.text = languageSystem.takeData("SHARE_ON_FACEBOOK");
			mainMenu.WatchVideoT.text = languageSystem.takeData("WATCH_VIDEO");
			mainMenu.LanguageT.text = languageSystem.takeData("LANGUAGE");
			mainMenu.PriceT.text = languageSystem.takeData("PRICE");
			mainMenu.LoadingT.text = languageSystem.takeData("LOADING");
			foreach(Text item in mainMenu.Back){
				item.text = languageSystem.takeData("BACK");
			}
			foreach(Text item in mainMenu.FreeMoneyT){
				item.text = languageSystem.takeData("FREE_MONEY");
			}
			foreach(Text item in mainMenu.MoneyT){
				item.text = languageSystem.takeData("MONEY");
			}
			foreach(Text item in mainMenu.MissionsT){
				item.text = languageSystem.takeData("MISSIONS");
			}
			foreach(Text item in mainMenu.SettingsT){
				item.text = languageSystem.takeData("SETTINGS");
			}
		} else {
			level.PausedT.text = languageSystem.takeData("PAUSED");
			level.RestartT.text = languageSystem.takeData("RESTART");
			level.ResumeT.text = languageSystem.takeData("RESUME");
			level.MissionCompletedT.text = languageSystem.takeData("MISSION_COMPLETED");
			level.TimeT.text = languageSystem.takeData("TIME");
			level.EarningsT.text = languageSystem.takeData("EARNINGS");
			level.NextT.text = languageSystem.takeData("NEXT");
			level.LoadingT.text = languageSystem.takeData("LOADING");
			foreach(Text item in level.MainMenuT){
				item.text = languageSystem.takeData("MAIN_MENU");
			}
		}
	}
}
