using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh: a new engine state, its own PlayerPrefs file, a seeded Random,
// and the game's singletons forgotten, then plays through the host's commands.
public abstract class Play : IDisposable {
	readonly string prefs = Path.GetTempFileName();

	protected Play() {
		Engine.Echo = false;
		Engine.Reset();
		Scenes.Register();
		PlayerPrefs.Path = prefs;
		UnityEngine.Random.seed = 7;
		GameManager.instance = null;
		forget(typeof(SDKCall), "_instance");
		forget(typeof(RaceManager), "sInstance");
		forget(typeof(GooglePlayGames.PlayGamesPlatform), "sInstance");
		InvitationManager.Instance.Clear();
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	static void forget(Type type, string field) {
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	// Loads SCENE on PLATFORM, or plays Main in MODE as the menu would have set it.
	protected void Load(string scene, RuntimePlatform platform = RuntimePlatform.WindowsEditor, int mode = -1) {
		Application.platform = platform;
		GameManager.GetInstance().currMode = mode;
		Engine.LoadScene(scene);
	}

	protected void Do(params string[] lines) {
		foreach (string line in lines)
			Program.Execute(line);
	}

	// Main after the intro camera and the ready-go countdown: shots are taken.
	protected Main Ready(int mode = -1, RuntimePlatform platform = RuntimePlatform.WindowsEditor) {
		Load("Main", platform, mode);
		Do("run 6");
		Main mn = Camera.main.GetComponent<Main>();
		Assert.True(mn.canStart);
		return mn;
	}

	protected const string Straight = "swipe 240 100 240 700";
	protected const string Wide = "swipe 240 100 470 700";
	protected const string AtKeeper = "swipe 240 100 240 420";

	// A swipe that curves the ball to about X across the mouth where the bonuses stand: the game
	// aims a straight swipe near the middle, and each pixel of sideways drift adds about 0.35.
	protected string Aim(Main mn, float x, int height) {
		float drift = (x - 0.18f * mn.ball.transform.position.x) / 0.35f;
		return "swipe 240 100 " + (240f + drift).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + height + " 0.1";
	}

	protected string Label(string path) {
		return Engine.Find(path).GetComponent<UILabel>().text;
	}

	protected bool Active(string path) {
		return Engine.Find(path).activeInHierarchy;
	}

	protected bool Logged(string line) {
		return Engine.Lines.Contains(line);
	}

	protected int Count(string line) {
		return Engine.Lines.FindAll(l => l == line).Count;
	}
}
