/*
 * Checks pieces around the main modes: the prototype scene driven by the arrow keys, a remote
 * value fetched over HTTP, the newer swipe kick, the line drawn along the mouse, the UI camera's
 * size on narrow screens, the HUD's copy of the swipe delta and the goal flag.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class OtherTests : Play {
	[Fact]
	public void PrototypeKeysShootScoreAndReturnTheBall() {
		// The prototype's game is a singleton of its own, kept from any earlier test.
		Type game = typeof(GateCollider).Assembly.GetType("Game");
		game.GetField("gameInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Activator.CreateInstance(game));
		Load("GameMain");
		Transform ball = GameObject.Find("scene/ball").transform;
		Vector3 start = ball.position;
		Do("run 0.5", "key UpArrow", "run 0.5");
		// Up arrow and half a second are expected to score 10.
		Assert.True(Logged("GUI.Label: score: 10"));
		Do("key LeftArrow");
		Assert.NotEqual(start, ball.position);
		Do("key Return");
		Assert.Equal(start, ball.position);
		Do("key RightArrow");
		Assert.NotEqual(start, ball.position);
		// Real time, not the engine's run, is what brings the ball back here; no second score may
		// follow.
		Thread.Sleep(1500);
		Do("run 0.02");
		Assert.Equal(start, ball.position);
		Assert.False(Logged("GUI.Label: score: 20"));
		Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void RemoteValueIsTheTextServedAtTheSetAddress() {
		// Port 0 lets the system pick a free port, released again so that HttpListener can take
		// it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string url = "http://127.0.0.1:" + port + "/";
		string saved = Environment.GetEnvironmentVariable("REMOTE_VAL_URL");
		using (HttpListener server = new HttpListener()) {
			server.Prefixes.Add(url);
			server.Start();
			// Serves a single request, answering 42 whatever the path.
			Task.Run(() => {
				HttpListenerContext ctx = server.GetContext();
				byte[] body = Encoding.UTF8.GetBytes("42");
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			});
			try {
				Environment.SetEnvironmentVariable("REMOTE_VAL_URL", url + "val.txt");
				Assert.Equal("42", WebRequestTest.GetRemoteVal());
			} finally {
				Environment.SetEnvironmentVariable("REMOTE_VAL_URL", saved);
			}
		}
	}

	// Clickmove is off, so the ball moves by ClickmoveNew's kick alone.
	[Theory]
	[InlineData(RuntimePlatform.WindowsEditor)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void ClickmoveNewKicksFromBelowTheLineToFrameDelayPast(RuntimePlatform platform) {
		Main mn = Ready(-1, platform);
		GameObject cam = Camera.main.gameObject;
		cam.GetComponent<Clickmove>().enabled = false;
		ClickmoveNew cn = cam.AddComponent<ClickmoveNew>();
		cn.ball = mn.ball;
		cn.goal = mn.goalDoor;
		// The swipe runs from (100, 100) to (400, 700) in ten steps of (30, 60), as the drag in
		// DrawLineFollowsTheMouse does.
		Do("run 0.02", "swipe 100 100 400 700");
		// Last point below 240: (160, 220); five steps past the crossing: (340, 580).
		Assert.Equal(180f / 480f * 10f, mn.ball.rigidbody.velocity.x, 3);
		Assert.Equal(580f / 800f * 20f, cn.TargetPoint.y, 3);
		// The spin leans as the swipe: up 360 of 800 for 180 of 480 across.
		Vector3 spin = mn.ball.rigidbody.angularVelocity;
		// That ratio is 0.45 over 0.375, or 1.2.
		Assert.Equal(360f / 800f / (180f / 480f), spin.y / spin.x, 3);
	}

	[Fact]
	public void DrawLineFollowsTheMouse() {
		Load("Main");
		Do("swipe 10 20 300 400");
		LineRenderer line = Camera.main.GetComponent<LineRenderer>();
		// One point a frame: the drag's ten steps from its start.
		Assert.Equal(new Vector3(10f, 20f, 0f), line.GetPosition(0));
		Assert.Equal(new Vector3(155f, 210f, 0f), line.GetPosition(5));
		Assert.Equal(new Vector3(300f, 400f, 0f), line.GetPosition(10));
	}

	[Theory]
	[InlineData(400, 1.2f)]
	[InlineData(480, 1f)]
	public void UICameraSizeGrowsOnNarrowScreens(int width, float size) {
		Screen.width = width;
		Load("Main");
		// Both cases fit 480 divided by the width: 400 gives 1.2.
		Assert.Equal(size, Engine.Find("UICamera").GetComponent<Camera>().orthographicSize, 3);
	}

	[Fact]
	public void HudReadsTheSwipeDelta() {
		Load("Main");
		Camera.main.GetComponent<Clickmove>().deltaTouch = 2.5f;
		Do("run 0.02");
		// deltaInfo is private, so it is read by reflection and expected to hold 2.5 as text.
		Assert.Equal("2.5", typeof(HUD).GetField("deltaInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Camera.main.GetComponent<HUD>()));
	}

	[Fact]
	public void GoalHandlerMarksTheBallGoingIn() {
		Ready();
		goalHandler gh = Engine.Find("goalDoor/goal").GetComponent<goalHandler>();
		Assert.False(gh.hasGoal);
		// The straight shot that scores 10 elsewhere is expected to set hasGoal.
		Do(Straight, "run 2.5");
		Assert.True(gh.hasGoal);
	}
}
