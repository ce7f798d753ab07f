// Does Unity's part for the game: builds its scenes (Scenes.cs), loads "Logo", runs the frames at a
// fixed step of 0.02 s and takes typed commands as the player's touches and keys.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Do returns this text for any command it does not know, and Main prints it once at the start.
	/// </summary>
	const string help = "commands: wait S, tap, click NAME, press NAME, release NAME, key KEY, gui TEXT, show NAME\n";

	public static void Main()
	{
		Scenes.Register();
		Engine.LoadLevel("Logo");
		Console.Write("-- scene Logo --\n" + help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// The scene is noted before the command runs because a command that steps frames can
			// end with another scene loaded. Comparing afterwards prints one header for that
			// change.
			string scene = Application.loadedLevelName;
			// An exception from parsing, from a missing object or from a script ends only this
			// command, and the loop reads the next line.
			try
			{
				Console.Write(Do(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			if (Application.loadedLevelName != scene)
			{
				Console.WriteLine("-- scene " + Application.loadedLevelName + " --");
			}
		}
	}

	// Runs one command; returns what it shows.
	public static string Do(string command)
	{
		// Splitting into at most two parts keeps spaces in the argument: "gui Play again" gives
		// "gui" and "Play again". An empty line gives the command "", which prints nothing.
		string[] words = command.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames by rounding. "wait 0.5" runs 0.5 / 0.02 = 25 frames,
				// and "wait 0.005" runs none.
				Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				return "";
			case "tap":
				Engine.Tap();
				Engine.Step();
				return "";
			case "key":
				Engine.Key(Enum.Parse<KeyCode>(argument));
				Engine.Step();
				return "";
			case "gui":
				Engine.Gui(argument);
				Engine.Step();
				return "";
			case "press":
				Touch(Find(argument), true);
				return "";
			case "release":
				Touch(Find(argument), false);
				return "";
			case "click":
				GameObject target = Find(argument);
				Touch(target, true);
				// The press frame can destroy or deactivate the target, and a destroyed object
				// equals null. In either case no release or click follows.
				if (target != null && target.activeInHierarchy)
				{
					Touch(target, false);
				}
				return "";
			case "show":
				return Show(argument);
			case "":
				return "";
		}
		return help;
	}

	static GameObject Find(string name)
	{
		// Only active objects are found, and the exception surfaces as Main's error line.
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	// A touch on an object, in one frame, as NGUI delivers it; a press is also a touch anywhere.
	static void Touch(GameObject target, bool pressed)
	{
		if (pressed)
		{
			Engine.Tap();
		}
		// The messages go out inside the frame, after physics and before Update, in the slot that
		// Step keeps for touches.
		Engine.Step(() =>
		{
			Engine.Send(target, "OnPress", pressed);
			if (!pressed)
			{
				Engine.Send(target, "OnClick");
			}
		});
	}

	static string Show(string name)
	{
		// Unlike Find, this also finds inactive objects, so hidden panels can be inspected.
		GameObject o = Engine.FindAny(name) ?? throw new ArgumentException("no object " + name);
		string text = name + ": " + (o.activeInHierarchy ? "active" : "inactive") + ", position " + o.transform.position;
		UISprite sprite = o.GetComponent<UISprite>();
		if (sprite != null)
		{
			text += string.Format(CultureInfo.InvariantCulture, ", sprite \"{0}\"{1} alpha {2:F2}", sprite.spriteName, sprite.enabled ? "" : " hidden", sprite.alpha);
		}
		// The label may sit on a child, as OverCoinLabel does under OverCoin.
		UILabel label = o.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			text += ", label \"" + label.text + "\"" + (label.enabled ? "" : " hidden");
		}
		SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
		if (renderer != null)
		{
			text += ", color " + renderer.color + (renderer.enabled ? "" : " hidden");
		}
		AudioSource audio = o.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying)
		{
			text += ", plays \"" + audio.clip.name + "\"" + (audio.loop ? " looping" : "");
		}
		return text + "\n";
	}
}
