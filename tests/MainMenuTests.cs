/*
 * Tests drive the main menu through scripted clicks and timed waits, then check saved PlayerPrefs,
 * UI text and colours, camera placement and the log returned by Output. Tests that need a
 * particular start state write PlayerPrefs first and then call Launch, so the menu reads those
 * values as it starts. Waits give animations, camera moves, timed messages and requests time to
 * finish before anything is asserted.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// Re-read through Get on every access rather than cached, so it always reflects the current
	/// "Manager" object.
	/// </summary>
	MainMenuManager Menu { get { return Get<MainMenuManager> ("Manager"); } }

	[Fact]
	public void FirstLaunchSetsUpTheMenu ()
	{
		// First-launch defaults: truck 1 owned and selected, and level 1 unlocked, each stored as
		// the flag 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Truck1Purc"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Truck1isSelected"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level1"));
		Assert.Equal ("EN", PlayerPrefs.GetString ("selectedLang"));
		// The active language's button is green and the others are white.
		Assert.Equal (Scenes.Green, Get<Image> ("EngButton").color);
		Assert.Equal (Scenes.White, Get<Image> ("RusButton").color);
		Assert.Equal ("Missions completed :", TextOf ("MissionsCompletedLabel"));
		Assert.Equal ("Garage", TextOf ("GarageLabel"));
		// Only Level1 is set, so the first level button shows the unlock sprite and the second
		// shows the lock sprite with grey text.
		Assert.Equal (Menu.unlockSprite, Menu.Levels [0].GetComponent<Image> ().sprite);
		Assert.Equal (Menu.lockSprite, Menu.Levels [1].GetComponent<Image> ().sprite);
		Assert.Equal (Scenes.Grey, Menu.Levels [1].GetComponentInChildren<Text> ().color);
		Assert.Equal ("0", TextOf ("CompletedMissions"));
		Assert.Equal ("$0", TextOf ("Money1"));
		Assert.Equal ("音效关", TextOf ("SoundLabel"));
	}

	[Fact]
	public void FirstLanguageFollowsTheSystemLanguage ()
	{
		// The culture is saved here and restored in finally, so later tests do not run under the
		// last culture tried.
		CultureInfo culture = CultureInfo.CurrentCulture;
		try {
			// Each tuple holds a system culture, the language code that should be stored, and the
			// expected garage label; de-DE shows that a culture outside the four languages falls
			// back to EN.
			foreach (var (system, code, garage) in new[] { ("en-GB", "EN", "Garage"), ("tr-TR", "TR", "Garaj"), ("fr-FR", "FR", "Le garage"), ("ru-RU", "RU", "Гараж"), ("de-DE", "EN", "Garage") }) {
				// Prefs are cleared before every launch so the language is chosen as on a first
				// launch, not read back from a saved selectedLang.
				PlayerPrefs.DeleteAll ();
				CultureInfo.CurrentCulture = new CultureInfo (system);
				Launch ();
				Assert.Equal (code, PlayerPrefs.GetString ("selectedLang"));
				Assert.Equal (garage, TextOf ("GarageLabel"));
			}
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void MissionsWindowOpensAndCloses ()
	{
		// The 0.5 s wait lets the window animation finish; the ad banner is hidden while the
		// window is open and shown again when it closes.
		Run ("click Manager MissionsButton", "wait 0.5");
		Assert.True (Shown ("Missions"));
		Assert.Contains ("ad banner hidden", Output ());
		Run ("click Manager MissionsBackButton", "wait 0.5");
		Assert.False (Shown ("Missions"));
		Assert.Contains ("ad banner shown", Output ());
	}

	[Fact]
	public void SoundButtonTogglesPauseAndLabel ()
	{
		// Each Settings click flips AudioListener.pause and the label together, with no wait
		// needed.
		Run ("click Manager SettingsButton");
		Assert.True (AudioListener.pause);
		Assert.Equal ("音效开", TextOf ("SoundLabel"));
		Run ("click Manager SettingsButton");
		Assert.False (AudioListener.pause);
		Assert.Equal ("音效关", TextOf ("SoundLabel"));
		Run ("click Manager SettingsBackButton", "wait 0.5");
		Assert.False (Shown ("Settings"));
	}

	[Fact]
	public void GarageBrowsesTrucksWithTheCamera ()
	{
		Run ("click Manager GarageButton", "wait 1");
		Assert.True (Shown ("Garage"));
		// Each arrow press moves the camera to the next CameraPositionN, and the 1 s wait lets the
		// move finish.
		Assert.True (Position ("CameraPosition1") == Position ("Camera"));
		Run ("click Manager DirectionButtons Right", "wait 1");
		Assert.True (Position ("CameraPosition2") == Position ("Camera"));
		Assert.Equal ("$300", TextOf ("Price"));
		Run ("click Manager DirectionButtons Left", "wait 1");
		Assert.True (Position ("CameraPosition1") == Position ("Camera"));
		Run ("click Manager GarageBackButton", "wait 0.5");
		// Leaving the garage creates a bottom banner and returns to the Menu panel.
		Assert.Contains ("ad banner created at bottom", Output ());
		Assert.True (Shown ("Menu"));
		Assert.False (Shown ("Garage"));
	}

	[Fact]
	public void GarageArrowsClampAndWaitForTheCamera ()
	{
		// Left at the first truck clamps, so the camera stays at CameraPosition1.
		Run ("click Manager GarageButton", "wait 1", "click Manager DirectionButtons Left", "wait 1");
		Assert.True (Position ("CameraPosition1") == Position ("Camera"));
		Run ("click Manager DirectionButtons Right");
		// The price switches to truck 2's $300 at once, before the camera arrives.
		Assert.Equal ("$300", TextOf ("Price"));
		// This press comes while the camera still moves.
		Run ("click Manager DirectionButtons Right", "wait 1");
		// The press made during the move is ignored: the camera stops at position 2, not 3, and
		// the price is unchanged.
		Assert.True (Position ("CameraPosition2") == Position ("Camera"));
		Assert.Equal ("$300", TextOf ("Price"));
		// Five presses from position 2 would reach position 7, but the index clamps at 5, giving
		// $1500 with no exception logged.
		for (int i = 0; i < 5; i++) {
			Run ("click Manager DirectionButtons Right", "wait 1");
		}
		Assert.True (Position ("CameraPosition5") == Position ("Camera"));
		Assert.Equal ("$1500", TextOf ("Price"));
		Assert.DoesNotContain ("exception", Output ());
	}

	[Fact]
	public void BuyingThenSelectingATruck ()
	{
		// Three clicks at 100 each give 300, exactly truck 2's price, so the purchase leaves $0.
		Run ("click Manager FreeMoneyButton", "click Manager FreeMoneyButton", "click Manager FreeMoneyButton");
		Run ("click Manager GarageButton", "wait 1", "click Manager DirectionButtons Right", "wait 1", "click Manager BuySelectedButton");
		Assert.Equal ("Purchased", TextOf ("GarageStatus"));
		Assert.Equal ("$0", TextOf ("Money2"));
		Assert.Equal ("Select", TextOf ("BuyButtonText"));
		// Buying does not select; a second click on the same button selects truck 2 and clears
		// truck 1.
		Assert.Equal (0, PlayerPrefs.GetInt ("Truck2isSelected"));
		Run ("click Manager BuySelectedButton");
		Assert.Equal (0, PlayerPrefs.GetInt ("Truck1isSelected"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Truck2isSelected"));
		Assert.Equal ("Selected", TextOf ("BuyButtonText"));
	}

	[Fact]
	public void TooLittleMoneyBuysNothing ()
	{
		// A single click gives only 100, which is below the $300 price.
		Run ("click Manager FreeMoneyButton", "click Manager GarageButton", "wait 1", "click Manager DirectionButtons Right", "wait 1", "click Manager BuySelectedButton");
		Assert.Equal ("Not enough money", TextOf ("GarageStatus"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Truck2Purc"));
		Assert.Equal (100, PlayerPrefs.GetInt ("MainMoney"));
		// The status message clears on its own within the 3.6 s wait.
		Run ("wait 3.6");
		Assert.Equal ("", TextOf ("GarageStatus"));
	}

	[Fact]
	public void FreeMoneyPaysWithAToast ()
	{
		Run ("click Manager FreeMoneyButton");
		Assert.Equal (100, PlayerPrefs.GetInt ("MainMoney"));
		Run ("click Manager GarageFreeMoneyButton");
		// The garage button adds 50, so 100 becomes 150; each of the two buttons shows the toast,
		// giving two matches.
		Assert.Equal ("$150", TextOf ("Money1"));
		Assert.Equal (2, Regex.Matches (Output (), "toast 领取金币成功").Count);
		Run ("click Manager FreeMoneyBackButton", "click Manager GarageFreeMoneyBackButton", "wait 0.5");
		Assert.False (Shown ("EarnMoney"));
		Assert.False (Shown ("GarageFreeMoney"));
	}

	[Fact]
	public void FacebookSharePaysOnce ()
	{
		// The second click pays and shares nothing, so there is one share URL, FaceMoney is paid
		// once, and the button is greyed.
		Run ("click Manager ShareFacebookButton", "wait 0.1", "click Manager ShareFacebookButton", "wait 0.1");
		Assert.Single (Regex.Matches (Output (), "url https://www.facebook.com/sharer/"));
		Assert.Equal (Scenes.FaceMoney, PlayerPrefs.GetInt ("MainMoney"));
		Assert.Equal (Scenes.Grey, Get<Image> ("FacebookButton1").color);
	}

	[Fact]
	public void SixVideosPayThenTheButtonGreys ()
	{
		for (int i = 0; i < 6; i++) {
			Run ("click Manager watchVideoButton");
		}
		// After six paid videos the button is not yet grey; the seventh click pays nothing and
		// greys it.
		Assert.NotEqual (Scenes.Grey, Get<Image> ("WatchVideoButton").color);
		Run ("click Manager watchVideoButton");
		Assert.Equal (6 * Scenes.VideoMoney, PlayerPrefs.GetInt ("MainMoney"));
		Assert.Equal (6, Regex.Matches (Output (), "ad rewarded video watched").Count);
		Assert.Equal (Scenes.Grey, Get<Image> ("WatchVideoButton").color);
	}

	[Fact]
	public void RateOpensTheStore ()
	{
		Run ("click Manager LinkGit");
		Assert.Contains ("url market://details?id=", Output ());
	}

	[Fact]
	public void LanguageButtonReloadsEveryText ()
	{
		string[] buttons = { "EngButton", "TrButton", "FrButton", "RusButton" };
		foreach (var (code, button, garage, back) in new[] { ("TR", 1, "Garaj", "Geri"), ("FR", 2, "Le garage", "Retour"), ("RU", 3, "Гараж", "Назад"), ("EN", 0, "Garage", "Back") }) {
			Run ("click Manager ClickLanguage " + code);
			Assert.Equal (garage, TextOf ("GarageLabel"));
			Assert.Equal (back, TextOf ("EarnMoneyBackLabel"));
			// Assert.Single requires exactly one green button, and it must be the one for the
			// chosen language.
			Assert.Equal (buttons [button], Assert.Single (buttons, b => Get<Image> (b).color.Equals (Scenes.Green)));
		}
	}

	[Fact]
	public void LanguageLookupReadsOnlyTheChosenBlock ()
	{
		LanguageSystem texts = Get<LanguageSystem> ("Manager");
		Run ("click Manager ClickLanguage RU");
		// takeData looks the key up only in the block for the current language.
		Assert.Equal ("Чтобы играть в эти уровни, выберите в гараже грузовик 5", texts.takeData ("YOU_MUST_PİCK5"));
		Assert.Equal ("Назад", texts.takeData ("BACK"));
		// A key that isn't there gives the last word found.
		Assert.Equal ("Назад", texts.takeData ("NO_SUCH_KEY"));
		Run ("click Manager ClickLanguage EN");
		// After switching back to EN, the same object returns English text; the UI label adds " :"
		// to it.
		Assert.Equal ("Missions completed", texts.takeData ("MISSIONS_COMPLETED"));
	}

	[Fact]
	public void ChoosingALevel ()
	{
		// Level 2 is locked, so the click logs a message and the game stays on scene 0.
		Run ("click Manager ClickLevel 2");
		Assert.Contains ("Kapalı", Output ());
		Assert.Equal (0, Application.loadedLevel);
		// The loading object is captured first so its activation can be checked after the scene
		// changes.
		GameObject loading = Menu.Loading;
		Run ("click Manager ClickLevel 1");
		Assert.True (loading.activeSelf);
		Assert.Contains ("ad interstitial shown", Output ());
		// The scene index that loads equals the level number.
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Shown ("GameManager"));
	}

	[Fact]
	public void EachBlockOfLevelsNeedsItsTruckOwnedAndSelected ()
	{
		// Set before Launch so the menu starts with levels 7 and 25 unlocked.
		PlayerPrefs.SetInt ("Level7", 1);
		PlayerPrefs.SetInt ("Level25", 1);
		Launch ();
		Text status = Menu.MissionsStatus;
		// Level 7 needs truck 2 or a higher one owned; showing this message also removes the
		// banner.
		Run ("click Manager ClickLevel 7");
		Assert.Equal ("You must buy truck 2 or a higher one to play these levels", status.text);
		Assert.Contains ("ad banner removed", Output ());
		// Owning truck 3 passes the purchase check, but truck 1 is still selected.
		PlayerPrefs.SetInt ("Truck3Purc", 1);
		Run ("click Manager ClickLevel 7");
		Assert.Equal ("You must select truck 2 or a higher one in the garage to play these levels", status.text);
		Run ("click Manager ClickLevel 25");
		// Levels in the block that includes 25 need truck 5 itself.
		Assert.Equal ("You must buy truck 5 to play these levels", status.text);
		Run ("wait 3.6");
		Assert.Equal ("", status.text);
		Select (3);
		Run ("click Manager ClickLevel 7");
		// With truck 3 selected, level 7 loads scene 7.
		Assert.Equal (7, Application.loadedLevel);
	}

	[Fact]
	public void TheServerRegistersThePlayerThenHearsTheCount ()
	{
		// A first launch with no network stores nothing, so the next launch registers.
		PlayerPrefs.DeleteAll ();
		// While offline, the launch cannot reach the server, so the registration flag stays 0.
		WWW.offline = true;
		Launch ();
		WWW.offline = false;
		Assert.Equal (0, PlayerPrefs.GetInt ("kullaniciKaydedildi"));
		Launch ();
		// The short wait lets the request finish; a non-empty id is then stored and logged.
		Run ("wait 0.1");
		string id = PlayerPrefs.GetString ("id");
		Assert.NotEqual ("", id);
		Assert.Contains ("server Giris -> " + id, Output ());
		PlayerPrefs.SetInt ("Level2", 1);
		Launch ();
		Run ("wait 0.1");
		string later = Output ();
		// A later launch with a higher level reports it with the stored id and does not register
		// again.
		Assert.Contains ("server LevelUpdate id=" + id + " Level=2", later);
		Assert.DoesNotContain ("Giris", later);
	}
}
