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

	// Where a straight swipe passes Z: about b (20 - Z) / 20 for a ball at x b.
	protected float Passes(Main mn, float z) {
		return mn.ball.transform.position.x * (20f - z) / 20f;
	}

	// A swipe that curves the ball to about X where it reaches Z (the bonuses stand at 18, the wall
	// at 10 to 14): each pixel of sideways drift from the straight line adds about 0.42 at 18, 0.2
	// at 12.
	protected string Aim(Main mn, float x, int height, float z = 18f) {
		float drift = (x - Passes(mn, z)) / (0.42f * (float)Math.Pow(z / 18f, 1.75));
		return "swipe 240 100 " + (240f + drift).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + height + " 0.12";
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
