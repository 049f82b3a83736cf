using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test is a first launch from empty preferences, played with the host's commands on the
/// host's scenes; what the game prints is read back with Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Launch ();
	}

	public void Dispose () { Console.SetOut (console); }

	/// <summary>A new run of the game with the preferences kept.</summary>
	protected static void Launch ()
	{
		MainMenuManager.CountOfWatchVideo = 0;
		Scenes.Start ();
	}

	protected static void Run (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Output ()
	{
		string printed = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return printed;
	}

	protected static void Select (int truck)
	{
		for (int n = 1; n <= 5; n++) {
			PlayerPrefs.SetInt ("Truck" + n + "isSelected", n == truck ? 1 : 0);
		}
	}

	/// <summary>A player who has reached the level and owns and drives the truck chooses it.</summary>
	protected static void Play (int level, int truck = 1)
	{
		PlayerPrefs.SetInt ("Level" + level, 1);
		PlayerPrefs.SetInt ("Truck" + truck + "Purc", 1);
		Select (truck);
		Launch ();
		Run ("click Manager ClickLevel " + level, "wait 0.1");
	}

	protected static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	protected static string TextOf (string name) { return Get<Text> (name).text; }
	protected static Vector3 Position (string name) { return GameObject.Find (name).transform.position; }
	protected static bool Shown (string name) { return GameObject.Find (name) != null; }
}
