// The start: runs the game on the engine stand-in, one frame every 1/30 s, and takes the
// player's commands from standard input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float Step = 1f / 30;
	const string Help = "commands: look | click X Y | down X Y | move X Y | up | key NAME | wait S";

	public static void Main()
	{
		Start();
		Console.WriteLine(Help);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>Scene 0, the menu, as the player first sees it.</summary>
	public static void Start()
	{
		Engine.sceneBuilder = Scenes.Build;
		Engine.assets = Scenes.Asset;
		Engine.quit = false;
		Engine.LoadLevel(0);
	}

	/// <summary>One player command; each runs at least one frame.</summary>
	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float Number(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w.FirstOrDefault())
			{
				case "look": Frame(); Look(); break;
				case "click": MoveTo(Number(1), Number(2)); Press(true); Press(false); break;
				case "down": MoveTo(Number(1), Number(2)); Press(true); break;
				case "move": MoveTo(Number(1), Number(2)); break;
				case "up": Press(false); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1], true)); Frame(); break;
				case "wait": for (int i = 0; i < Math.Max(1, (int)Math.Round(Number(1) / Step)) && !Engine.quit; i++) Frame(); break;
				default: Console.WriteLine(Help); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine(Help);
		}
	}

	static void Frame() => Engine.Frame(Step);

	/// <summary>The pointer moves to the point for a frame, as a hand does before it presses.</summary>
	static void MoveTo(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y);
		Frame();
	}

	static void Press(bool held)
	{
		Input.mouseHeld = held;
		Frame();
	}

	/// <summary>A line for each active object that shows something: its name, position and what it shows.</summary>
	public static void Look()
	{
		foreach (GameObject go in Engine.objects)
		{
			var shows = go.GetComponent<SpriteText>() is SpriteText t
				? " \"" + t.Text + "\"" + (t.Color.Equals(Color.white) ? "" : " " + t.Color) : "";
			if (go.renderer is Renderer r && r.sharedMaterial is Material m)
				shows += " " + (m.mainTexture ? m.mainTexture.name : m.name) + (m.color.Equals(Color.white) ? "" : " " + m.color)
					+ (r.enabled ? "" : " (hidden)");
			if (go.GetComponent<UIStateToggleBtn>() is UIStateToggleBtn toggle) shows += " state " + toggle.StateNum;
			if (go.GetComponent<AudioSource>() is AudioSource a && a.isPlaying) shows += " playing, volume " + a.volume;
			if (shows != "") Console.WriteLine(go.name + " " + go.transform.position + ":" + shows);
		}
	}
}
