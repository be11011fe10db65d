// The example that does the engine's part: it loads a scene that Scenes builds in code, runs the
// frame loop in real time and feeds the input typed on standard input, one command a line.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using GooglePlayGames;

public static class Program {
	// The tests step frames without waiting; the program keeps them at the engine's pace.
	public static bool RealTime;
	static Stopwatch clock = Stopwatch.StartNew();
	static double next;

	public static int Main(string[] args) {
		RealTime = true;
		Scenes.Register();
		if (args.Length > 1)
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[1]);
		Engine.LoadScene(args.Length > 0 ? args[0] : GameStatic.INTRO_UI);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Execute(line);
		return 0;
	}

	static void frame() {
		if (RealTime) {
			next = Math.Max(next, clock.Elapsed.TotalSeconds) + Engine.FrameTime;
			int wait = (int)((next - clock.Elapsed.TotalSeconds) * 1000);
			if (wait > 0)
				Thread.Sleep(wait);
		}
		if (!Engine.QuitRequested)
			Engine.Frame();
	}

	static void frames(float seconds) {
		for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--)
			frame();
	}

	static float f(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static bool touchScreen {
		get { return Application.platform != RuntimePlatform.WindowsEditor; }
	}

	static void point(Vector2 p, TouchPhase phase, bool held) {
		if (touchScreen)
			Input.SetTouches(new Touch { position = p, phase = phase });
		else
			Input.SetMouse(p, held);
		frame();
	}

	static void release(Vector2 p) {
		if (touchScreen)
			Input.SetTouches();
		else
			Input.SetMouse(p, false);
		frame();
	}

	// A drag: touches Began, Moved..., Ended, or the left button held and moved, then released.
	public static void Swipe(float x0, float y0, float x1, float y1, float seconds = 0.2f) {
		int steps = Math.Max(2, (int)Math.Round(seconds / Engine.FrameTime));
		Vector2 p = new Vector2(x0, y0);
		for (int i = 0; i <= steps; i++) {
			p = new Vector2(x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps);
			point(p, i == 0 ? TouchPhase.Began : i == steps ? TouchPhase.Ended : TouchPhase.Moved, true);
		}
		release(p);
	}

	public static void Execute(string line) {
		int hash = line.IndexOf('#');
		string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		switch (w[0]) {
		case "run":
			frames(f(w[1]));
			break;
		case "swipe":
			Swipe(f(w[1]), f(w[2]), f(w[3]), f(w[4]), w.Length > 5 ? f(w[5]) : 0.2f);
			break;
		case "tap":
			Vector2 p = new Vector2(f(w[1]), f(w[2]));
			point(p, TouchPhase.Began, true);
			point(p, TouchPhase.Ended, true);
			release(p);
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			frame();
			frame();
			break;
		case "send":
			GameObject target = Engine.Find(w[1]);
			if (target == null)
				Console.WriteLine("no object " + w[1]);
			else
				target.SendMessage(w[2]);
			break;
		case "show":
			Console.WriteLine(Show(w[1]));
			break;
		case "invite":
			PlayGamesPlatform.Instance.DeliverInvitation(w[1], w[2], w.Length > 3 && w[3] == "auto");
			break;
		case "message":
			PlayGamesPlatform.Instance.DeliverMessage(w[1], new byte[] { (byte)w[2][0], byte.Parse(w[3]), byte.Parse(w[4]) });
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	// PATH, whether the object is active, its label's text or its sprite's name, its world position,
	// and the clip its animation is playing.
	public static string Show(string path) {
		GameObject go = Engine.Find(path);
		if (go == null)
			return path + ": no such object";
		string s = path + ": " + (go.activeInHierarchy ? "active" : "inactive");
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		if (label != null)
			s += " \"" + label.text + "\"";
		else if (sprite != null)
			s += " " + sprite.spriteName;
		Vector3 at = go.transform.position;
		s += string.Format(CultureInfo.InvariantCulture, " at {0:0.00} {1:0.00} {2:0.00}", at.x, at.y, at.z);
		Animation anim = go.GetComponent<Animation>();
		if (anim != null && anim.isPlaying)
			s += " playing " + anim.clip.name;
		return s;
	}
}
