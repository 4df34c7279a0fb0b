// The start: loads scene 0, then reads the player's actions from standard input, one a line, and
// runs a frame after each (and one more while a frame loaded a scene, so the new scene starts).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Reads until standard input ends, where ReadLine returns null. Each line becomes one action
	/// followed by its frames.
	/// </summary>
	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Act (line);
	}

	/// <summary>
	/// Scenes must be registered first because Load finds a scene by its build index. Frames then
	/// lets scene 0's scripts start and follows any scene they load.
	/// </summary>
	public static void Start ()
	{
		Scenes.Register ();
		Engine.Load (0);
		Frames ();
	}

	/// <summary>
	/// A blank line becomes the action "", which Do rejects with a FormatException. A missing word,
	/// a number that does not parse or an unknown key name is caught the same way and reported, and
	/// the frames still run afterwards.
	/// </summary>
	public static void Act (string line)
	{
		var words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			Do (words.Length == 0 ? "" : words [0], words.Skip (1).ToArray ());
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine ("cannot read: " + line);
		}
		Frames ();
	}

	static void Do (string action, string[] words)
	{
		string rest = string.Join (" ", words);
		switch (action) {
		case "load":
			Application.LoadLevel (rest);
			break;
		case "click":
			// The first word names the method and the other words are parsed as integers and
			// boxed, so "click LevelButtonClick 2" looks for a method with one parameter and
			// passes it 2.
			Click (words [0], words.Skip (1).Select (w => (object)int.Parse (w)).ToArray ());
			break;
		case "key":
			Engine.Press (Enum.Parse<KeyCode> (rest));
			break;
		case "wait":
			// Seconds are rounded to whole frames of 1/60 s: "wait 2.1" runs 126 frames and "wait
			// 0.2" runs 12.
			for (int i = 0; i < Math.Round (Number (rest) * 60); i++)
				Engine.Frame (1 / 60f);
			break;
		case "place":
			// The last two words are the height and the sideways speed, and everything before them
			// is the name, so "place Bus 20 0" puts the active Bus at height 20 and stops it.
			var target = GameObject.Find (string.Join (" ", words.Take (words.Length - 2)));
			if (target == null || target.GetComponent<Rigidbody> () == null)
				Console.WriteLine ("no active object with a Rigidbody: " + rest);
			else {
				// position is a field here, so its y can be set in place.
				target.transform.position.y = Number (words [words.Length - 2]);
				target.GetComponent<Rigidbody> ().velocity = new Vector3 (Number (words [words.Length - 1]), 0, 0);
			}
			break;
		case "show":
			// This searches every object in the scene because GameObject.Find skips inactive ones.
			// Only an object whose own flag is off can match, so a child hidden only by its parent
			// is never found.
			var hidden = Engine.Objects.FirstOrDefault (o => o.name == rest && !o.activeSelf);
			if (hidden == null)
				Console.WriteLine ("no inactive object " + rest);
			else
				hidden.SetActive (true);
			break;
		case "trigger":
			var trigger = GameObject.Find (words [0]);
			var other = GameObject.Find (words [1]);
			if (trigger == null || other == null || other.GetComponent<Collider> () == null)
				Console.WriteLine ("no trigger and collider: " + rest);
			else
				foreach (var script in Engine.Scripts ().Where (s => s.gameObject == trigger))
					Engine.Send (script, "OnTriggerEnter", other.GetComponent<Collider> ());
			break;
		case "pref":
			// As with place, the key is every word except the last: "pref Levels Unlocked 3"
			// stores 3 under "Levels Unlocked".
			PlayerPrefs.SetInt (string.Join (" ", words.Take (words.Length - 1)), int.Parse (words [words.Length - 1]));
			break;
		case "look":
			Look ();
			break;
		default:
			throw new FormatException ();
		}
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A button press: the public method of the first active script that has it.
	/// </summary>
	static void Click (string method, object[] args)
	{
		// GetMethods without flags lists public methods only, so a private method of that name
		// does not make a script match. Scripts are tried in the order their objects were created.
		var script = Engine.Scripts ().FirstOrDefault (s => s.GetType ().GetMethods ().Any (m => m.Name == method && m.GetParameters ().Length == args.Length));
		if (script == null)
			Console.WriteLine ("no active script has " + method);
		else
			Engine.Send (script, method, args);
	}

	static void Frames ()
	{
		// Frames keep running while each one ends by loading a scene, so a chain of immediate
		// loads is followed. The first frame that loads nothing stops the loop, and ten frames cap
		// the chain.
		for (int i = 0; i < 10 && Engine.Frame (1 / 60f); i++) {
		}
	}

	static void Look ()
	{
		Console.WriteLine ("scene: " + Engine.SceneName);
		// Lists the objects active in the hierarchy, adding its text in quotes to any object that
		// has a Text.
		Console.WriteLine ("active: " + string.Join (", ", Engine.Objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Text> () == null ? o.name : o.name + " \"" + o.GetComponent<Text> ().text + "\"")));
		// The first Light in creation order is reported as the sun.
		var sun = Engine.Objects.Select (o => o.GetComponent<Light> ()).FirstOrDefault (l => l != null);
		Console.WriteLine ("skybox: " + (RenderSettings.skybox == null ? "none" : RenderSettings.skybox.name) + "; ambient light: " + RenderSettings.ambientLight + "; sun: " + (sun == null ? "none" : sun.color.ToString ()) + "; time scale: " + Time.timeScale.ToString (CultureInfo.InvariantCulture));
		foreach (var name in new[] { "Main Camera", "Bus" }) {
			var o = GameObject.Find (name);
			if (o != null)
				Console.WriteLine (name + ": height " + o.transform.position.y.ToString (CultureInfo.InvariantCulture) + (o.GetComponent<Rigidbody> () == null ? "" : ", speed " + o.GetComponent<Rigidbody> ().velocity.magnitude.ToString (CultureInfo.InvariantCulture)));
		}
		// Prefs are sorted by key so the printout does not depend on the order in which they were
		// set.
		Console.WriteLine ("prefs: " + string.Join ("; ", Engine.Prefs.OrderBy (p => p.Key).Select (p => p.Key + " = " + p.Value)));
	}
}
