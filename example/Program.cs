// The host's part and the start: builds the scenes in code, runs frames and takes typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each frame the host runs advances the game by this many seconds, so waits and holds below
	/// are counted in frames of 1/30 s.
	/// </summary>
	const float FrameTime = 1f / 30f;
	/// <summary>
	/// Replaced by --prefs; the "prefs" command reads this file back.
	/// </summary>
	static string prefsFile = "golf.prefs";

	public static void Main(string[] args)
	{
		// Start loads the first scene before any command is read. The loop ends at the end of
		// input or on a "quit" line, and each result is written as is because non-empty results
		// already end in a newline.
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Console.Write(Execute(line));
		}
	}

	// Sets the options, registers the scenes and loads the first one.
	public static void Start(params string[] args)
	{
		string scene = "Splash";
		// Defaults are set before the arguments are read, so any option given on the command line
		// overrides them.
		GameStatic.ConnectionURI = "http://127.0.0.1:5080/service.aspx";
		EngineHost.SetPlatform(RuntimePlatform.LinuxPlayer);
		EngineHost.SetEditor(false);
		GooglePlayDownloader.expansionFolder = null;
		for (int i = 0; i < args.Length; i++)
		{
			// The argument after an option, or null when the option is last. Options that take a
			// value skip it with i++, and unknown arguments are ignored.
			string value = i + 1 < args.Length ? args[i + 1] : null;
			switch (args[i])
			{
				case "--server": GameStatic.ConnectionURI = value; i++; break;
				case "--scene": scene = value; i++; break;
				case "--prefs": prefsFile = value; i++; break;
				case "--android": EngineHost.SetPlatform(RuntimePlatform.Android); GooglePlayDownloader.expansionFolder = value; i++; break;
				case "--editor": EngineHost.SetEditor(true); break;
				case "--seed": UnityEngine.Random.seed = int.Parse(value); i++; break;
			}
		}
		// The prefs file and every scene name are set before the first LoadLevel names a scene.
		EngineHost.SetPrefsFile(prefsFile);
		MenuScenes.Register();
		HoleScenes.Register();
		TestScenes.Register();
		Application.LoadLevel(scene);
	}

	// Runs one typed command, then one frame; returns what the command prints.
	public static string Execute(string line)
	{
		// w holds the words and rest holds everything after the command word with its inner spaces
		// kept, so names with spaces work for scene, click and gui.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return string.Empty;
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "scene":
				Application.LoadLevel(rest);
				break;
			case "wait":
				// The loop starts at 1 and the frame after the switch adds one more, so the total
				// is round(seconds / FrameTime). For example, "wait 1" gives 29 frames here plus 1
				// = 30, and "wait 0" runs just the one frame.
				for (int i = 1; i < Mathf.RoundToInt(Number(w[1]) / FrameTime); i++) EngineHost.Frame(FrameTime);
				break;
			case "click":
				GameObject button = Active(rest);
				if (button == null) return "no active object " + rest + "\n";
				// The hovered object is set for exactly one frame, so the UI camera sends OnClick
				// once. Returning here skips the trailing frame, so a click advances a single
				// frame.
				UICamera.hoveredObject = button;
				EngineHost.Frame(FrameTime);
				UICamera.hoveredObject = null;
				return string.Empty;
			case "type":
				GameObject field = Active(w[1]);
				UILabel label = field != null ? field.GetComponent<UILabel>() : null;
				if (label == null) return "no active label " + w[1] + "\n";
				// The text after the field's name. While OnInput runs, the label ends in '|', and
				// afterwards it holds the plain text.
				string text = rest.Substring(w[1].Length).Trim();
				label.text = text + "|";
				field.SendMessage("OnInput");
				label.text = text;
				break;
			case "gui":
				EngineHost.PressGUIButton(rest);
				break;
			case "key":
				// Key names parse without regard to case. The keys are pressed together for one
				// frame, and the trailing frame runs with them released.
				KeyCode[] keys = w.Skip(1).Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray();
				foreach (KeyCode k in keys) EngineHost.SetKey(k, true);
				EngineHost.Frame(FrameTime);
				foreach (KeyCode k in keys) EngineHost.SetKey(k, false);
				break;
			case "touch":
				// A touch is a hold that starts and ends at the same point.
				Hold(new Vector3(Number(w[1]), Number(w[2]), 0), new Vector3(Number(w[1]), Number(w[2]), 0), Number(w[3]));
				break;
			case "drag":
				Hold(new Vector3(Number(w[1]), Number(w[2]), 0), new Vector3(Number(w[3]), Number(w[4]), 0), Number(w[5]));
				break;
			case "look":
				// The frame runs before reading, so the output shows the state after it.
				EngineHost.Frame(FrameTime);
				return Look();
			case "state":
				EngineHost.Frame(FrameTime);
				return State();
			case "prefs":
				EngineHost.Frame(FrameTime);
				// Empty until the prefs file has been written.
				return File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : string.Empty;
			default:
				// An unknown command runs no frame.
				return "unknown command " + w[0] + "\n";
		}
		EngineHost.Frame(FrameTime);
		return string.Empty;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The first object with that name that is active in the hierarchy; inactive namesakes are
	/// skipped, and null means none was found.
	/// </summary>
	static GameObject Active(string name)
	{
		return EngineHost.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	// Holds the first mouse button from one point to another over some seconds, then lets go.
	static void Hold(Vector3 from, Vector3 to, float seconds)
	{
		// At least one frame; 0.5 s gives 15 frames. Frame i sits at i / (frames - 1) of the way,
		// so the first frame is at from and the last at to, and a single frame goes straight to
		// to.
		int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
		EngineHost.SetMouseButton(0, true);
		for (int i = 0; i < frames; i++)
		{
			EngineHost.SetMousePosition(Vector3.Lerp(from, to, frames == 1 ? 1f : (float)i / (frames - 1)));
			EngineHost.Frame(FrameTime);
		}
		// The button is released after the last frame, so the frame Execute runs next sees it up.
		EngineHost.SetMouseButton(0, false);
	}

	static string Look()
	{
		StringBuilder sb = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		foreach (GameObject go in EngineHost.SceneObjects().Where(o => o.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) sb.AppendLine(go.name + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled)
				sb.AppendLine(go.name + " [" + sprite.spriteName + "] alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture));
			AudioSource source = go.GetComponent<AudioSource>();
			if (source != null && source.isPlaying && source.clip != null) sb.AppendLine("sound: " + source.clip.name);
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (particles != null && particles.isPlaying) sb.AppendLine("particles: " + go.name);
		}
		// These lists hold the captions that GUI.Label and GUI.Button recorded.
		foreach (string text in EngineHost.GuiLabels) sb.AppendLine("gui label: " + text);
		foreach (string caption in EngineHost.GuiButtons) sb.AppendLine("gui button: " + caption);
		return sb.ToString();
	}

	static string State()
	{
		StringBuilder sb = new StringBuilder();
		// "-" when no holes are set.
		string holes = GameStatic.holesToPlay == null ? "-" : string.Join(",", GameStatic.holesToPlay);
		sb.AppendLine("tournament: " + GameStatic.tournament + "; holes: " + holes + "; hole index: " + GameStatic.iCurrentHoleIndex);
		if (GameStatic.players != null)
			foreach (Player p in GameStatic.players)
				sb.AppendLine("player " + p.sName + " (" + p.otType + "): shots " + p.shotCount + ", score " + p.currentScore
					+ ", total " + p.currentTotal + ", ball " + p.golfBallPosition + (p.holeReached ? ", holed" : ""));
		GameManager gm = UnityEngine.Object.FindObjectOfType<GameManager>();
		// The current-player line appears only when a GameManager exists and has a current
		// character.
		if (gm != null && gm.CurrentPlayerCharacter != null)
		{
			GolfClubData club = gm.CurrentPlayersGolfClub;
			sb.AppendLine("current: " + gm.CurrentPlayerCharacter.sName + "; club: " + (club != null ? club.name : "-")
				+ "; aim: " + gm.CurrentPlayerCharacter.AimedPosition + "; ball: " + (gm.golfBall != null ? gm.golfBall.transform.position.ToString() : "-"));
		}
		return sb.ToString();
	}
}
