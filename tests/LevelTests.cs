/*
 * Plays levels through the host's commands and checks what the game does: which truck is driven,
 * pausing, the horn, parking and its payout, the Next gates, the ad callbacks and the level's
 * editor helpers. GameTest starts each test from empty preferences. Play unlocks a level, buys and
 * selects a truck, relaunches the game and clicks the level button, so state between steps carries
 * through PlayerPrefs and the one static engine world. Most checks read printed lines back through
 * Output, which clears what it returns.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ALevelStartsWithTheSelectedTruckInTheMenuLanguage ()
	{
		// French is chosen on the menu before the level loads, and the level's labels come up in
		// French.
		Run ("click Manager ClickLanguage FR", "click Manager ClickLevel 1", "wait 0.1");
		GameManager game = Get<GameManager> ("GameManager");
		Assert.Same (GameObject.Find ("Truck1").transform, game.Camera.playerCar);
		Assert.False (Shown ("Truck2"));
		Assert.Same (GameObject.Find ("Truck1").GetComponentInChildren<AudioSource> (), game.HornAudioSorce);
		// Scenes gave Truck1's horn the clip Horn1, so the Horn6 expected here is set by the game
		// as the level starts.
		Assert.Equal ("Horn6", game.HornAudioSorce.clip.name);
		LanguageManager.Level level = Get<LanguageManager> ("GameManager").level;
		Assert.Equal ("Chargement...", level.LoadingT.text);
		Assert.Equal ("En pause", level.PausedT.text);
		Assert.Equal ("Suivant", level.NextT.text);
		Assert.Equal ("Menu principal", level.MainMenuT [1].text);
	}

	[Fact]
	public void TruckNOfTheGarageIsTheOneDriven ()
	{
		for (int truck = 1; truck <= 5; truck++) {
			Play (1, truck);
			Assert.Equal ("Truck" + truck, Get<GameManager> ("GameManager").Camera.playerCar.name);
			Assert.Single (Enumerable.Range (1, 6), n => Shown ("Truck" + n));
		}
		// Select only covers trucks 1 to 5, so Truck6 is picked by writing its pref directly and
		// restarting, which reloads the level with the new choice.
		Select (0);
		PlayerPrefs.SetInt ("Truck6isSelected", 1);
		Run ("click GameManager PauseB restart", "wait 0.1");
		Assert.Equal ("Truck6", Get<GameManager> ("GameManager").Camera.playerCar.name);
	}

	[Fact]
	public void PauseResumeRestartAndLeave ()
	{
		Play (3);
		Run ("click GameManager PauseB open");
		Assert.True (Shown ("Pause"));
		Assert.False (Shown ("PlayerUI"));
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("ad banner shown", Output ());
		Run ("click GameManager PauseB resume");
		Assert.False (Shown ("Pause"));
		Assert.True (Shown ("PlayerUI"));
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("ad banner hidden", Output ());
		GameManager before = Get<GameManager> ("GameManager");
		Run ("click GameManager PauseB open", "click GameManager PauseB restart");
		Assert.Equal (3, Application.loadedLevel);
		Assert.NotSame (before, Get<GameManager> ("GameManager"));
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("ad interstitial shown", Output ());
		Run ("click GameManager PauseB menu");
		Assert.Equal (0, Application.loadedLevel);
		Play (3);
		Run ("click GameManager MainMenuButton");
		Assert.Equal (0, Application.loadedLevel);
		Play (3);
		Run ("click GameManager PauseB open", "key Escape", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void HornPlaysWhilePressedThenFadesOut ()
	{
		Play (1);
		AudioSource horn = Get<GameManager> ("GameManager").HornAudioSorce;
		Run ("set HornButton pressing true", "wait 0.2");
		Assert.True (horn.isPlaying);
		Assert.True (horn.loop);
		Assert.Equal (1f, horn.volume);
		Assert.Single (Regex.Matches (Output (), "audio HornAudio play Horn6"));
		// 0.02 s after release the horn is still playing but quieter; by 0.5 s it has stopped,
		// with loop off and volume back at 1 for the next press.
		Run ("set HornButton pressing false", "wait 0.02");
		Assert.True (horn.isPlaying);
		Assert.True (horn.volume < 1);
		Run ("wait 0.5");
		Assert.False (horn.isPlaying);
		Assert.False (horn.loop);
		Assert.Equal (1f, horn.volume);
	}

	[Fact]
	public void ParkingCompletesTheMission ()
	{
		Play (2);
		Output ();
		// A second of driving before parking shows as "1" in Time; level 2 pays 2 * 100 = $200
		// onto empty savings and unlocks Level3.
		Run ("wait 1", "move Truck1 0 0 100", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Level3"));
		Assert.Equal (2 * Scenes.EarningPerLevel, PlayerPrefs.GetInt ("MainMoney"));
		Assert.True (Shown ("FinishPanel"));
		Assert.False (Shown ("PlayerUI"));
		Assert.Equal ("1", TextOf ("Time"));
		Assert.Equal ("$200", TextOf ("Earnings"));
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("ad interstitial shown", Output ());
	}

	[Fact]
	public void ALevelPaysOnlyTheFirstTime ()
	{
		Play (2);
		Run ("move Truck1 0 0 100", "wait 0.1");
		Play (2);
		Run ("move Truck1 0 0 100", "wait 0.1");
		Assert.Equal (2 * Scenes.EarningPerLevel, PlayerPrefs.GetInt ("MainMoney"));
		Assert.Equal ("$0", TextOf ("Earnings"));
		Assert.Equal ("You have already finished this level, so it pays nothing this time", TextOf ("FinishStatus"));
	}

	[Fact]
	public void ParkMarkersDetectOnlyTheirNamesake ()
	{
		Play (1);
		TriggerDetect[] markers = Get<ParkArea> ("ParkArea").Triggers;
		// Two trailer markers now lie on park markers of another name.
		Run ("move Truck1 2 0 100", "wait 0.1");
		Assert.All (markers, m => Assert.False (m.isDetect));
		Assert.False (Shown ("FinishPanel"));
		// No wait is needed here: every host command, move included, runs one frame, and detection
		// updates in that frame.
		Run ("move Truck1 0 0 100");
		Assert.All (markers, m => Assert.True (m.isDetect));
		Run ("move Truck1 0 0 0");
		Assert.All (markers, m => Assert.False (m.isDetect));
	}

	[Fact]
	public void ArrowBobsAndPointerAimsAtTheTarget ()
	{
		Play (1);
		float highest = Position ("Arrow").y, lowest = highest;
		for (int frame = 0; frame < 120; frame++) {
			Engine.Frame ();
			highest = System.Math.Max (highest, Position ("Arrow").y);
			lowest = System.Math.Min (lowest, Position ("Arrow").y);
		}
		Assert.InRange (highest, 4f, 4.2f);
		Assert.InRange (lowest, -0.3f, -0.15f);
		Run ("move Target 30 0 100", "wait 0.1");
		Transform pointer = GameObject.Find ("Pointer").transform;
		Assert.Equal (new Vector3 (-0.417f, -0.045f, 0.651f), pointer.localPosition);
		Assert.Equal ((Position ("Target") - pointer.position).normalized, pointer.forward);
	}

	[Fact]
	public void NextLoadsTheFollowingLevel ()
	{
		Play (1);
		Run ("move Truck1 0 0 100", "wait 0.1", "click GameManager NextButton");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void NextStopsAtTheTruckGates ()
	{
		// Each tuple is (level, truck, next level, or 0 for the menu). Next from levels 6, 12, 20
		// and 25 needs trucks 2, 3, 4 and 5; a weaker truck goes back to the menu, and so does
		// level 30 with any truck. Select runs after Play without a relaunch, so the selection is
		// read at the moment of the click.
		foreach (var (level, truck, next) in new[] { (6, 1, 0), (6, 2, 7), (12, 2, 0), (12, 3, 13), (20, 3, 0), (20, 4, 21), (25, 4, 0), (25, 5, 26), (30, 5, 0) }) {
			Play (level, 5);
			Select (truck);
			Run ("click GameManager NextButton");
			Assert.Equal (next, Application.loadedLevel);
		}
	}

	[Fact]
	public void AdCallbacksLogTheirEvent ()
	{
		Play (1);
		Output ();
		foreach (string name in new[] { "Loaded", "Failed", "Shown", "Clicked", "Closed", "Expired" }) {
			Run ("click GameManager FlyMobInterstitial" + name);
			Assert.Equal (name, Output ().Trim ());
		}
	}

	[Fact]
	public void MultiScriptDrawsZonesAndWipesPrefs ()
	{
		Play (1);
		Output ();
		Run ("set BrakeZones brakeZones.Show true", "set Sign brakeZones.Show true", "gizmos");
		// Only BrakeZones draws, its two zones giving two cubes, and the Sign's Show ends up
		// turned back off.
		Assert.Equal (2, Regex.Matches (Output (), "gizmo cube").Count);
		Assert.False (Get<MultiScript> ("Sign").brakeZones.Show);
		// DeletePrefs clears every saved pref, FirstEnter included, prints a notice and turns
		// itself off.
		Run ("set Sign playerPrefs.DeletePrefs true", "gizmos");
		Assert.Contains ("Deleted All Prefs.", Output ());
		Assert.False (PlayerPrefs.HasKey ("FirstEnter"));
		Assert.False (Get<MultiScript> ("Sign").playerPrefs.DeletePrefs);
	}

	[Fact]
	public void ReclineFloorPreviewsThenSnapsOntoTheFloor ()
	{
		Play (1);
		MultiScript sign = Get<MultiScript> ("Sign");
		Run ("set Sign reclineFloor.DrawGizmo true", "set Sign reclineFloor.direction rZ", "gizmos");
		Assert.Contains ("gizmo line (20.00, 3.00, 0.00) (20.00, 3.00, -200.00)", Output ());
		// Nothing lies above the sign, so it stays and tries again on the next repaint.
		Run ("set Sign reclineFloor.DrawGizmo false", "set Sign reclineFloor.direction Y", "set Sign reclineFloor.isStart true", "gizmos");
		Assert.True (sign.reclineFloor.isStart);
		Run ("set Sign reclineFloor.direction rY", "gizmos");
		// rY finds the floor below and moves the sign onto it, to y = 0.6, just above the floor
		// box's top at 0.5, and it clears isStart.
		Assert.True (new Vector3 (20, 0.6f, 0) == Position ("Sign"));
		Assert.False (sign.reclineFloor.isStart);
	}

	[Fact]
	public void PathReversesRenamesAndAddsWaypoints ()
	{
		Play (1);
		Path path = Get<Path> ("Waypoints");
		// Reverse swaps the two listed points. CorrectWayNames then renames them Way-0 and Way-1
		// by list position. DrawAndRefreshList adds the unlisted child Point2 and draws a sphere
		// for each waypoint.
		Run ("set Waypoints reverse true", "gizmos");
		Assert.Equal (new[] { "Point1", "Point0" }, path.Waypoints.Select (w => w.name));
		Run ("set Waypoints CorrectWayNames true", "gizmos");
		Assert.Equal (new[] { "Way-0", "Way-1" }, path.Waypoints.Select (w => w.name));
		Output ();
		Run ("set Waypoints DrawAndRefreshList true", "gizmos");
		Assert.Equal ("Point2", path.Waypoints.Last ().name);
		Assert.Equal (3, path.Waypoints.Count);
		Assert.Equal (3, Regex.Matches (Output (), "gizmo sphere").Count);
	}
}
