/*
 * Drives scripted play through the game and checks what the player would see and hear: scoreboard
 * text, logged sounds, the camera, the keeper, the goal cross marks and the wall players. Each
 * test gets a Main from Ready, optionally for a game mode and platform. It then feeds swipes, taps
 * and timed "run" steps through Do and asserts between steps. The spacing of those steps pins down
 * when a result appears and when it clears.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShootTests : Play {
	/// <summary>
	/// Scene path of the scoreboard text; an empty label means the next shot has begun.
	/// </summary>
	const string board = "ScoreBoard/Label";

	[Fact]
	public void AStraightSwipeKicksAndScores() {
		Main mn = Ready();
		Vector3 cam = Camera.main.transform.position;
		Do(Straight);
		Assert.True(Logged("Sound: kicks"));
		// The camera has already moved one second after the kick.
		Do("run 1");
		Assert.NotEqual(cam, Camera.main.transform.position);
		Do("run 1.2");
		Assert.Equal("10", Label("ScoreBoard/Label"));
		Assert.True(Logged("Sound: gol_1") || Logged("Sound: gol_2"));
		Assert.Equal(10, mn.currGm.GetScore());
		// By 3.3 s after the kick the goal text has cleared.
		Do("run 1.1");
		Assert.Equal("", Label("ScoreBoard/Label"));
	}

	[Fact]
	public void AWideSwipeMissesAndTheNextShotComesASecondLater() {
		Main mn = Ready();
		// Timeline: MISS at 0.2 s, still up at 1.0 s, gone by 1.3 s, and the ball is at rest
		// again.
		Do(Wide, "run 0.2");
		Assert.Equal("MISS", Label(board));
		Assert.True(Logged("Sound: miss"));
		Do("run 0.8");
		Assert.Equal("MISS", Label(board));
		Do("run 0.3");
		Assert.Equal("", Label(board));
		Assert.Equal(Vector3.zero, mn.ball.rigidbody.velocity);
	}

	// The keeper crouches until about 0.7 s after the block.
	[Theory]
	[InlineData(RuntimePlatform.WindowsEditor)]
	[InlineData(RuntimePlatform.Android)]
	public void ATapStartsTheNextShotOnceTheKeepersAnimationIsOver(RuntimePlatform platform) {
		Ready(-1, platform);
		// The tap at 1.8 s falls inside the keeper's animation, so MISS stays.
		Do(AtKeeper, "run 1.8", "tap 240 400");
		Assert.Equal("MISS", Label(board));
		Do("run 0.7", "tap 240 400");
		Assert.Equal("", Label(board));
	}

	[Fact]
	public void OnAndroidASwipeKicks() {
		Ready(-1, RuntimePlatform.Android);
		Do(Straight, "run 2.2");
		Assert.True(Logged("Sound: kicks"));
		Assert.Equal("10", Label(board));
	}

	// Level 1 ends at LevelController.parseLevel's 350 points; the level-up comes with the next shot.
	[Theory]
	[InlineData(339, 1)]
	[InlineData(340, 2)]
	public void PassingTheLevelThresholdLevelsUp(int score, int level) {
		Main mn = Ready();
		((GameModeBasic)mn.currGm).score = score;
		Do(Straight, "run 3.3");
		Assert.Equal(level.ToString(), Label("HUDRoot/HUD/Anchor_TR/TRLabel"));
		Assert.Equal(level > 1, Active("HUDRoot/HUD/LevelUp"));
		// The keeper's difficulty follows the level number.
		Assert.Equal(level, Engine.Find("keeper").GetComponent<goalKeeper>().difficulty);
	}

	[Fact]
	public void AShotIntoTheKeeperIsBlocked() {
		Ready();
		Do(AtKeeper, "run 1.8");
		Assert.Equal("MISS", Label(board));
		Assert.True(Logged("Sound: blocks"));
		Assert.True(Engine.Find("keeper/blockMark").renderer.enabled);
	}

	[Fact]
	public void TheKeeperDivesAndSlidesTowardABallToHisSide() {
		Ready();
		GameObject keeper = Engine.Find("keeper");
		// The swipe ends 15 px right of its start, sending the ball off the centre line to the
		// keeper's right.
		Do("swipe 240 100 255 400 0.1", "run 2");
		Assert.EndsWith("playing right", Program.Show("keeper"));
		Assert.InRange(keeper.transform.position.x, 0.2f, 1f);
	}

	[Fact]
	public void AHitOnTheFrameMarksACross() {
		Ready();
		// Neither the block sound nor a goal follows, yet the block mark still shows.
		Do("swipe 240 100 240 500 0.1", "run 2");
		Assert.Equal("MISS", Label(board));
		Assert.False(Logged("Sound: blocks"));
		Assert.True(Engine.Find("keeper/blockMark").renderer.enabled);
	}

	[Fact]
	public void AGoalMarksTheCrossWhereItWentIn() {
		Ready();
		Do(Straight, "run 2");
		GameObject mark = Engine.Find("goalDoor/Cross/mark");
		Assert.True(mark.renderer.enabled);
		// Checked to 2 decimal places, so the ball went in on the centre line; z is checked to 3.
		Assert.Equal(0f, mark.transform.position.x, 2);
		Assert.InRange(mark.transform.position.y, 4f, 4.5f);
		Assert.Equal(20f, mark.transform.position.z, 3);
	}

	// Wall mode stands getWallNum's players, the others getNormalWallNum's (none below level 3), near
	// the ball's line: a low shot into the nearest plays its hop and is stopped, a miss; a high
	// straight shot clears them.
	[Theory]
	[InlineData(-1, 1, 0)]
	[InlineData(GameStatic.MODE_WALL, 1, 1)]
	[InlineData(GameStatic.MODE_WALL, 3, 2)]
	public void WallPlayersStandPerLevelAndModeHopAndStopALowShot(int mode, int level, int standing) {
		Main mn = Ready(mode);
		// Levels are added to the starting level 1, so AddLevel(2) reaches level 3.
		mn.currGm.AddLevel(level - 1);
		// The first shot is put wide; the loop then inspects the wall for each following shot.
		Do(Wide, "run 2");
		wallPlayer wall = Engine.Find("wall").GetComponent<wallPlayer>();
		// The wall's players are read through reflection from its non-public members field.
		GameObject[] players = (GameObject[])typeof(wallPlayer).GetField("members", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wall);
		for (int shot = 0; shot < 10; shot++) {
			GameObject[] up = System.Array.FindAll(players, p => p.activeSelf);
			Assert.Equal(standing, up.Length);
			if (standing == 0)
				return;
			// Picks the standing player whose x is nearest to the value Passes returns for that
			// player's z.
			GameObject near = up.OrderBy(p => Mathf.Abs(p.transform.position.x - Passes(mn, p.transform.position.z))).First();
			Vector3 at = near.transform.position;
			Assert.InRange(at.z, 10f, 14f);
			Assert.False(near.animation.isPlaying);
			Do(Aim(mn, at.x, 300, at.z));
			// Steps 0.02 s at a time, at most 100 times (2 s), until the scoreboard shows a
			// result.
			for (int i = 0; i < 100 && Label(board) == ""; i++)
				Do("run 0.02");
			// Stopped means a miss with the ball travelling back and short of the player's z.
			bool stopped = Label(board) == "MISS" && mn.ball.rigidbody.velocity.z < 0f && mn.ball.transform.position.z < at.z;
			if (stopped) {
				Assert.StartsWith("hop", near.animation.clip.name);
				Assert.True(near.animation.isPlaying);
			}
			Do("run 2");
			// A shot that got past tries again on the next setup, for at most 10 shots.
			if (!stopped)
				continue;
			// A higher straight shot at 450 must clear the wall; the label only has to begin with
			// "10".
			Do(Aim(mn, 0f, 450), "run 2.2");
			Assert.StartsWith("10", Label(board));
			return;
		}
		Assert.Fail("no low shot met a wall player");
	}
}
