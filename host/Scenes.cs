/*
 * Builds every scene as plain objects instead of loading scene files. Start hands Engine a
 * callback that gets a scene index and calls MainMenu for 0 or Level for any other. Both builders
 * create named objects with Make, add the game's components and fill their public fields with the
 * labels, pictures and panels made here, so these names are the ones host commands and tests look
 * up. Child order matters where the game labels a panel's Texts by position, and Level depends on
 * the way GameManager.Awake reorders its truck list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as Unity's scene files would: scene 0 is the main menu,
/// scenes 1 to 30 are the levels. The object names are the ones a user types; the prices,
/// rewards and earnings are the host's own plain values.
/// </summary>
public static class Scenes
{
	public static readonly int[] TruckPrices = { 0, 300, 600, 1000, 1500 };
	/// <summary>
	/// Level earnings scale with the scene number: level 2 pays 2 * 100 = 200, which the level
	/// tests check.
	/// </summary>
	public const int FaceMoney = 200, VideoMoney = 100, EarningPerLevel = 100;
	public static readonly Color White = new Color (1, 1, 1), Grey = new Color (0.5f, 0.5f, 0.5f), Green = Color.green, Yellow = Color.yellow;
	/// <summary>
	/// Order matters: Markers places index i at x = i % 2 * 2 - 1, with z = -4 for the first two
	/// and -8 for the rest, so FrontLeft lands at (-1, 0, -4) and BackRight at (1, 0, -8).
	/// </summary>
	static readonly string[] MarkerNames = { "TrailerFrontLeft", "TrailerFrontRight", "TrailerBackLeft", "TrailerBackRight" };

	/// <summary>A new run of the game, in scene 0.</summary>
	public static void Start ()
	{
		Engine.Start (scene => {
			if (scene == 0) MainMenu (); else Level (scene);
		});
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject (name);
		// Objects made inactive here, such as the trucks and FinishPanel, are not returned by
		// GameObject.Find, which the host and the tests use to tell whether something is shown.
		o.SetActive (active);
		if (parent != null) {
			o.transform.parent = parent.transform;
		}
		return o;
	}

	static Text Label (string name, GameObject parent) { return Make (name, parent).AddComponent<Text> (); }
	static Image Picture (string name, GameObject parent) { return Make (name, parent).AddComponent<Image> (); }

	static GameObject Panel (string name, bool active)
	{
		GameObject panel = Make (name, null, active);
		panel.AddComponent<CanvasGroup> ();
		return panel;
	}

	static void MainMenu ()
	{
		// The four menu scripts all live on the object named Manager, which host commands such as
		// 'click Manager ClickLevel 1' address.
		GameObject manager = Make ("Manager");
		MainMenuManager menu = manager.AddComponent<MainMenuManager> ();
		manager.AddComponent<LanguageSystem> ();
		LanguageManager language = manager.AddComponent<LanguageManager> ();
		MoneySystem money = manager.AddComponent<MoneySystem> ();
		menu.ADS = Make ("ADS").AddComponent<ADSManager> ();
		// The sound button's window: its first Text is the sound label.
		menu.Settings = Panel ("Settings", true);
		Label ("SoundLabel", menu.Settings);

		menu.Camera = Make ("Camera").transform;
		menu.Camera.position = new Vector3 (0, 5, -20);
		menu.CameraMoveSpeed = 20;
		menu.CameraPositions = new Transform[6];
		// Six camera stops 10 apart along x: CameraPosition1 sits at (0, 2, -8) and
		// CameraPosition6 at (50, 2, -8).
		for (int i = 0; i < 6; i++) {
			menu.CameraPositions [i] = Make ("CameraPosition" + (i + 1)).transform;
			menu.CameraPositions [i].position = new Vector3 (10 * i, 2, -8);
		}

		// Panels that no script opens start open, so that their back buttons close them.
		menu.Menu = Panel ("Menu", true);
		menu.Missions = Panel ("Missions", false);
		menu.Garage = Panel ("Garage", false);
		menu.earnMoneyMenu = Panel ("EarnMoney", true);
		menu.GarageFreeMoneyMenu = Panel ("GarageFreeMoney", true);
		menu.Loading = Make ("Loading", null, false);

		menu.EngButton = Picture ("EngButton", menu.Menu).gameObject;
		menu.TrButton = Picture ("TrButton", menu.Menu).gameObject;
		menu.FrButton = Picture ("FrButton", menu.Menu).gameObject;
		menu.RusButton = Picture ("RusButton", menu.Menu).gameObject;
		menu.SelectedLangColor = Green;
		menu.UnSelectedLangColor = White;
		menu.CompletedMissionsT = Label ("CompletedMissions", menu.Menu);
		money.MainMoneyT1 = Label ("Money1", menu.Menu);

		menu.lockSprite = new Sprite { name = "Locked" };
		menu.unlockSprite = new Sprite { name = "Unlocked" };
		menu.LevelTextColor1 = White;
		menu.LevelTextColor2 = Grey;
		menu.Levels = new GameObject[30];
		// Thirty level buttons, one for each of scenes 1 to 30; each is a picture named LevelN
		// with a child Text showing N.
		for (int i = 0; i < 30; i++) {
			menu.Levels [i] = Picture ("Level" + (i + 1), menu.Missions).gameObject;
			Label ("Text", menu.Levels [i]).text = (i + 1).ToString ();
		}
		menu.MissionsStatus = Label ("MissionsStatus", menu.Missions);

		menu.TrucksPrice = TruckPrices;
		menu.BuyButton = Picture ("BuyButton", menu.Garage);
		menu.BuyButtonText = Label ("BuyButtonText", menu.BuyButton.gameObject);
		menu.PriceT = Label ("Price", menu.Garage);
		menu.GarageStatus = Label ("GarageStatus", menu.Garage);
		money.MainMoneyT2 = Label ("Money2", menu.Garage);
		menu.BuyedColor = White;
		menu.BuyColor = Yellow;
		menu.SelectedColor = Green;

		menu.FaceMoneyAmount = FaceMoney;
		menu.VideoMoneyAmount = VideoMoney;
		menu.FacebookButton1 = Picture ("FacebookButton1", menu.earnMoneyMenu);
		menu.FacebookButton2 = Picture ("FacebookButton2", menu.earnMoneyMenu);
		menu.FacebookButtonI = Picture ("FacebookButtonI", menu.earnMoneyMenu);
		menu.WatchVideoButton = Picture ("WatchVideoButton", menu.earnMoneyMenu);
		menu.WatchVideoButtonI = Picture ("WatchVideoButtonI", menu.earnMoneyMenu);
		menu.NotPressFace = White;
		menu.PressFace = Grey;
		menu.NotPressI = White;
		menu.PressI = Grey;

		// Each array gathers the same word where it appears on several panels; FreeMoneyT, for
		// example, covers the menu, the earn-money window, the garage and the garage's free-money
		// window.
		language.mainMenu = new LanguageManager.MainMenu {
			MissionsCompletedT = Label ("MissionsCompletedLabel", menu.Menu),
			GarageT = Label ("GarageLabel", menu.Menu),
			LanguageT = Label ("LanguageLabel", menu.Menu),
			ShareFacebookT = Label ("ShareFacebookLabel", menu.earnMoneyMenu),
			WatchVideoT = Label ("WatchVideoLabel", menu.earnMoneyMenu),
			PriceT = Label ("PriceLabel", menu.Garage),
			LoadingT = Label ("LoadingLabel", menu.Loading),
			Back = new[] { Label ("MissionsBackLabel", menu.Missions), Label ("GarageBackLabel", menu.Garage), Label ("EarnMoneyBackLabel", menu.earnMoneyMenu), Label ("GarageFreeMoneyBackLabel", menu.GarageFreeMoneyMenu) },
			FreeMoneyT = new[] { Label ("FreeMoneyLabel", menu.Menu), Label ("EarnMoneyTitle", menu.earnMoneyMenu), Label ("GarageFreeMoneyLabel", menu.Garage), Label ("GarageFreeMoneyTitle", menu.GarageFreeMoneyMenu) },
			MoneyT = new[] { Label ("MoneyLabel1", menu.Menu), Label ("MoneyLabel2", menu.Garage) },
			MissionsT = new[] { Label ("MissionsLabel", menu.Menu), Label ("MissionsTitle", menu.Missions) },
			SettingsT = new[] { Label ("SettingsLabel", menu.Menu) }
		};
	}

	static void Level (int scene)
	{
		GameObject manager = Make ("GameManager");
		GameManager game = manager.AddComponent<GameManager> ();
		manager.AddComponent<LanguageSystem> ();
		LanguageManager language = manager.AddComponent<LanguageManager> ();
		Make ("ADS").AddComponent<ADSManager> ();
		game.HornButton = Make ("HornButton").AddComponent<RCCUIController> ();
		game.Camera = Make ("Camera").AddComponent<RCCCarCamera> ();

		// Six trucks, all inactive, each with a HornAudio clip named after its number and four
		// trailer markers that carry no TriggerDetect; the level tests expect exactly one to end
		// up shown.
		GameObject[] trucks = new GameObject[6];
		for (int n = 1; n <= 6; n++) {
			trucks [n - 1] = Make ("Truck" + n, null, false);
			Make ("HornAudio", trucks [n - 1]).AddComponent<AudioSource> ().clip = new AudioClip { name = "Horn" + n };
			Markers (trucks [n - 1]);
		}
		// GameManager.Awake moves the third entry to the end, so truck n drives as Trucks[n - 1].
		game.Trucks = new List<GameObject> { trucks [0], trucks [1], trucks [5], trucks [2], trucks [3], trucks [4] };

		game.Loading = Make ("Loading", null, false);
		game.Pause = Make ("Pause", null, false);
		game.PlayerUI = Make ("PlayerUI");
		GameObject park = Make ("ParkArea");
		// The park area sits at z = 100 and has the same marker layout as a trailer, so moving a
		// truck to (0, 0, 100) puts each trailer marker on the park marker of the same name.
		park.transform.position = new Vector3 (0, 0, 100);
		ParkArea area = park.AddComponent<ParkArea> ();
		park.AddComponent<LanguageSystem> ();
		area.Earning = EarningPerLevel * scene;
		area.cam = game.Camera;
		area.Arrow = Make ("Arrow", park).transform;
		area.Target = Make ("Target", park).transform;
		// Only the park's four markers get TriggerDetect, so this array holds the park's
		// detectors; for the trucks, Markers returns four nulls, which are ignored.
		area.Triggers = Markers (park);
		area.PlayersPanel = game.PlayerUI;
		area.FinishPanel = Make ("FinishPanel", null, false);

		// The Pause and finish panels' Texts in the order that GameManager.Start and
		// ParkArea.MissionCompleted label them; the finish panel's fifth is the time.
		language.level = new LanguageManager.Level {
			LoadingT = Label ("LoadingLabel", game.Loading),
			ResumeT = Label ("ResumeLabel", game.Pause),
			RestartT = Label ("RestartLabel", game.Pause),
			MainMenuT = new[] { Label ("PauseMainMenuLabel", game.Pause), null },
			PausedT = Label ("PausedLabel", game.Pause),
			MissionCompletedT = Label ("MissionCompletedLabel", area.FinishPanel)
		};
		// These are filled after the initializer so that the finish panel's children come in this
		// order: MissionCompletedLabel, FinishMainMenuLabel, NextLabel, TimeLabel, Time,
		// EarningsLabel, Earnings, FinishStatus. That order puts Time fifth.
		language.level.MainMenuT [1] = Label ("FinishMainMenuLabel", area.FinishPanel);
		language.level.NextT = Label ("NextLabel", area.FinishPanel);
		language.level.TimeT = Label ("TimeLabel", area.FinishPanel);
		area.TimeT = Label ("Time", area.FinishPanel);
		language.level.EarningsT = Label ("EarningsLabel", area.FinishPanel);
		area.EarningsT = Label ("Earnings", area.FinishPanel);
		area.FinishStatus = Label ("FinishStatus", area.FinishPanel);

		Make ("Pointer").AddComponent<TargetSystem> ().parkArea = area;

		MultiScript zones = EditorHelper ("BrakeZones");
		// Tagged Triggers and given two child zones, 30 and 60 ahead along z and each 6 by 1 by 4;
		// showing gizmos on this helper draws a cube for each zone.
		zones.gameObject.tag = "Triggers";
		zones.brakeZones.GizmoColor = new Color (1, 0, 0, 0.5f);
		for (int i = 1; i <= 2; i++) {
			Transform zone = Make ("BrakeZone" + i, zones.gameObject).transform;
			zone.localPosition = new Vector3 (0, 0, 30 * i);
			zone.localScale = new Vector3 (6, 1, 4);
		}
		// The sign floats 3 units above a floor whose box, 4 by 1 by 4 at (20, 0, 0), has its top
		// face at y = 0.5; that face is what a downward raycast from the sign hits.
		EditorHelper ("Sign").transform.position = new Vector3 (20, 3, 0);
		GameObject floor = Make ("Floor");
		floor.transform.position = new Vector3 (20, 0, 0);
		floor.transform.localScale = new Vector3 (4, 1, 4);
		floor.AddComponent<Collider> ();

		Path path = Make ("Waypoints").AddComponent<Path> ();
		for (int i = 0; i < 3; i++) {
			Transform point = Make ("Point" + i, path.gameObject).transform;
			point.localPosition = new Vector3 (0, 0, 10 * i);
			// The last point is left off the list, for DrawAndRefreshList to add.
			if (i < 2) path.Waypoints.Add (point);
		}
	}

	// Four trigger boxes at the corners of a trailer; the park area's ones detect the truck's.
	static TriggerDetect[] Markers (GameObject parent)
	{
		TriggerDetect[] detects = new TriggerDetect[4];
		for (int i = 0; i < 4; i++) {
			GameObject marker = Make (MarkerNames [i], parent);
			marker.transform.localPosition = new Vector3 (i % 2 * 2 - 1, 0, i < 2 ? -4 : -8);
			marker.AddComponent<Collider> ().isTrigger = true;
			if (parent.name == "ParkArea") {
				detects [i] = marker.AddComponent<TriggerDetect> ();
			}
		}
		return detects;
	}

	// The level-editor helper, with the nested settings Unity's loader would create.
	static MultiScript EditorHelper (string name)
	{
		// Set paths such as 'reclineFloor.direction' and 'brakeZones.Show' read through these
		// nested objects, so each one must exist before a command touches it.
		MultiScript helper = Make (name).AddComponent<MultiScript> ();
		helper.reclineFloor = new MultiScript.reclinefloor ();
		helper.playerPrefs = new MultiScript.Prefs ();
		helper.brakeZones = new MultiScript.BrakeZones ();
		return helper;
	}
}
