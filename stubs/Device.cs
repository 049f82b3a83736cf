// Stand-ins for what runs outside the game: the Android device behind Unity's Java bridge, the
// network (WWW) and the game's server, the ad SDK (AdmobPlugin) and the car-controller asset
// (RCCCarCamera, RCCUIController). None of them is the real thing; each does the plain work the
// game's calls ask for and prints what happened.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable ();

	/// <summary>A plain device: an activity that runs UI-thread work at once, and toasts that print.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		readonly object[] args;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		public void Call (string methodName, params object[] args) { Call<object> (methodName, args); }

		public T Call<T> (string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread") {
				((AndroidJavaRunnable)args [0]) ();
			} else if (methodName == "show") {
				// A toast keeps makeText's (context, text, duration).
				Console.WriteLine ("toast " + this.args [1]);
			}
			return methodName == "getApplicationContext" ? (T)(object)new AndroidJavaObject ("android.content.Context") : default (T);
		}

		public T GetStatic<T> (string fieldName)
		{
			return fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject ("android.app.Activity") : default (T);
		}

		// The only static call the game makes is Toast.makeText.
		public T CallStatic<T> (string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject (className, args);
		}

		public override string ToString () { return className == "java.lang.String" ? (string)args [0] : className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string> ();

		public void AddField (string fieldName, string value) { fields [fieldName] = value; }
	}

	/// <summary>Done at once: the url NetworkDataHandler reaches the game's server, any other fails.</summary>
	public class WWW
	{
		// Only a test sets it: the device has no network, so every url fails.
		internal static bool offline;

		public string text { get; private set; }
		public string error { get; private set; }

		public WWW (string url, WWWForm form)
		{
			text = "";
			if (url == "NetworkDataHandler" && !offline) {
				text = NetworkDataHandler.Answer (form.fields);
			} else {
				error = "Cannot resolve destination host";
			}
		}
	}
}

/// <summary>The game's server: registers players and records each one's completed-missions count.</summary>
static class NetworkDataHandler
{
	static int lastId;
	static readonly Dictionary<string, string> levels = new Dictionary<string, string> ();

	internal static string Answer (Dictionary<string, string> form)
	{
		string action, answer = "";
		form.TryGetValue ("action", out action);
		if (action == "Giris") {
			answer = (++lastId).ToString ();
		} else if (action == "LevelUpdate") {
			levels [form ["id"]] = form ["Level"];
		}
		Console.WriteLine ("server " + action + string.Concat (form.Where (f => f.Key != "action").Select (f => " " + f.Key + "=" + f.Value)) + (answer == "" ? "" : " -> " + answer));
		return answer;
	}
}

/// <summary>The ad SDK: no ad is fetched; a rewarded video is always watched to the end.</summary>
public static class AdmobPlugin
{
	public static void CreateInterstitial (string adUnitId, bool isTesting) { Console.WriteLine ("ad interstitial created"); }
	public static void ShowInterstitial () { Console.WriteLine ("ad interstitial shown"); }
	public static void CreateBanner (string adUnitId, string position) { Console.WriteLine ("ad banner created at " + position); }
	public static void ShowBanner () { Console.WriteLine ("ad banner shown"); }
	public static void HideBanner () { Console.WriteLine ("ad banner hidden"); }
	public static void DestroyBanner () { Console.WriteLine ("ad banner removed"); }

	public static void ShowRewardedVideo (string adUnitId, Action onWatched)
	{
		Console.WriteLine ("ad rewarded video shown");
		Console.WriteLine ("ad rewarded video watched");
		onWatched ();
	}
}

/// <summary>The car-controller asset's camera: the game only tells it which car to follow.</summary>
public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}

/// <summary>The car-controller asset's touch button: pressing while a finger is on it.</summary>
public class RCCUIController : MonoBehaviour
{
	public bool pressing;
}
