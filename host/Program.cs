/*
 * Drives the game from text. Main builds the first scene through Scenes.Start, then hands each
 * input line to Run until the reader runs out. Run drops any '#' remark, acts on the static Engine
 * world (mostly by reflection on the objects' components), prints a failure as an error line
 * instead of stopping, and then advances the frames. The tests call Run directly, so every
 * non-blank command costs at least one frame, even one that fails.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Reads one command a line, from standard input or from the file
/// named as the argument, turns it into what a player or the editor would do, and runs one frame.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText (args [0]) : Console.In;
		Scenes.Start ();
		string line;
		while ((line = input.ReadLine ()) != null) {
			Run (line);
		}
	}

	public static void Run (string line)
	{
		// Everything after the first '#' is dropped; a blank or remark-only line returns here
		// without running a frame.
		string[] words = line.Split ('#') [0].Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		int frames = 1;
		try {
			switch (words [0]) {
			case "click": Click (Find (words [1]), words [2], words.Length > 3 ? words [3] : null); break;
			case "set": Set (Find (words [1]), words [2], words [3]); break;
			case "move": Find (words [1]).transform.position = new Vector3 (Number (words [2]), Number (words [3]), Number (words [4])); break;
			case "key": Engine.Press ((KeyCode)Enum.Parse (typeof (KeyCode), words [1], true)); break;
			// Seconds become whole frames, rounded and at least one: with a frame time of 0.02,
			// 'wait 0.1' runs 5 frames and 'wait 0' still runs 1.
			case "wait": frames = Math.Max (1, (int)Math.Round (Number (words [1]) / Engine.FrameTime)); break;
			case "gizmos": Engine.DrawGizmos (); break;
			case "show": Show (); break;
			case "where": Transform t = Find (words [1]).transform; Console.WriteLine ("where " + words [1] + ": position " + t.position + " forward " + t.forward); break;
			default: throw new ArgumentException ("unknown command " + words [0]);
			}
		} catch (TargetInvocationException e) {
			Engine.Report (e);
		} catch (Exception e) {
			// A command with too few words indexes past the end of words, and that is reported
			// with the whole line rather than the exception's own text.
			Console.WriteLine ("error " + (e is IndexOutOfRangeException ? "missing words in: " + line.Trim () : e.Message));
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame ();
		}
	}

	static GameObject Find (string name)
	{
		GameObject o = GameObject.Find (name);
		if (o == null) {
			throw new ArgumentException ("no active object " + name);
		}
		return o;
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	// A UI button: a public method of one of the object's components, with an int or a string.
	static void Click (GameObject target, string method, string argument)
	{
		foreach (Component c in target.components) {
			// DeclaredOnly skips inherited methods, so the name must be declared on the
			// component's own class; the first component that declares it gets the call and the
			// search ends.
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m != null) {
				ParameterInfo[] parameters = m.GetParameters ();
				m.Invoke (c, parameters.Length == 0 ? null : new[] { parameters [0].ParameterType == typeof (int) ? int.Parse (argument) : (object)argument });
				return;
			}
		}
		throw new MissingMethodException ("no method " + method + " on " + target.name);
	}

	// An inspector edit or a touch: a public field, dotted through nested classes.
	static void Set (GameObject target, string path, string value)
	{
		string[] names = path.Split ('.');
		foreach (Component c in target.components) {
			object owner = c;
			FieldInfo field = c.GetType ().GetField (names [0]);
			// Each dotted step reads the current field's value as the next owner, so
			// 'brakeZones.Show' sets Show on the object held in brakeZones; a null step throws,
			// and Run prints that as an error.
			for (int i = 1; field != null && i < names.Length; i++) {
				owner = field.GetValue (owner);
				field = owner.GetType ().GetField (names [i]);
			}
			if (field != null) {
				// Enum names parse case-insensitively; other values go through Convert.ChangeType
				// with the invariant culture, so 'true' gives a bool and '0.5' gives a float
				// whatever the machine's locale.
				field.SetValue (owner, field.FieldType.IsEnum ? Enum.Parse (field.FieldType, value, true) : Convert.ChangeType (value, field.FieldType, CultureInfo.InvariantCulture));
				return;
			}
		}
		throw new MissingFieldException ("no field " + path + " on " + target.name);
	}

	static void Show ()
	{
		foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
			foreach (Text t in o.components.OfType<Text> ()) {
				Console.WriteLine ("text " + o.name + ": " + t.text);
			}
		}
		foreach (var pref in PlayerPrefs.values) {
			Console.WriteLine ("pref " + pref.Key + " = " + pref.Value);
		}
	}
}
