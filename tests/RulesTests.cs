using UnityEngine;
using Xunit;

public class RulesTests : Play {
	const string board = "ScoreBoard/Label";

	[Theory]
	[InlineData(-1, 1, 10, 1, "10", 10)]
	[InlineData(-1, 2, 10, 5, "10x5", 50)]
	[InlineData(-1, 2, 30, 1, "30x2", 60)]
	[InlineData(-1, 3, 30, 5, "30x5x3", 450)]
	[InlineData(GameStatic.MODE_TOUR, 2, 30, 1, "30", 30)]
	[InlineData(GameStatic.MODE_TIMED, 2, 30, 1, "GOAL", 60)]
	public void AGoalShowsAndScoresItsValue(int mode, int level, int basePt, int multiple, string shown, int value) {
		Main mn = Ready(mode);
		mn.currGm.AddLevel(level - 1);
		Do(Straight);
		mn.basePt = basePt;
		mn.multiple = multiple;
		mn.triggered = true;
		Do("run 0.02");
		Assert.Equal(shown, Label(board));
		Assert.Equal(value, mn.currGm.GetScore());
	}

	// The ball is put in flight where one check alone ends the shot; a long shot keeps the
	// keeper-distance check out of the way.
	[Theory]
	[InlineData(0f, 3f, 10f, 0f, 5f, 10f, "")]
	[InlineData(0f, 3f, 21.6f, 0f, 5f, 10f, "MISS")]
	[InlineData(0f, 41f, 10f, 0f, 5f, 10f, "MISS")]
	[InlineData(0f, 3f, 10f, 0f, 5f, 0f, "MISS")]
	[InlineData(10.5f, 3f, 10f, 2f, 5f, 10f, "MISS")]
	[InlineData(-10.5f, 3f, 10f, -2f, 5f, 10f, "MISS")]
	[InlineData(10.5f, 3f, 10f, -2f, 5f, 10f, "")]
	[InlineData(0f, 3f, 10f, 20f, 5f, 10f, "MISS")]
	[InlineData(0f, 2f, 10f, 0f, 0.2f, 4f, "MISS")]
	public void AShotEndsAsAMissOnceItCannotScore(float x, float y, float z, float vx, float vy, float vz, string shown) {
		Main mn = Ready();
		Do(Straight);
		Camera.main.GetComponent<Clickmove>().distanceTotal = 50f;
		mn.ball.transform.position = new Vector3(x, y, z);
		mn.ball.rigidbody.velocity = new Vector3(vx, vy, vz);
		Do("run 0.02");
		Assert.Equal(shown, Label(board));
	}

	// The ball is put 2 short of the keeper, within his reach at level 1.
	[Theory]
	[InlineData(0f, 2f, "crouch")]
	[InlineData(2.9f, 4.4f, "crouch")]
	[InlineData(0f, 4.5f, "middle")]
	[InlineData(-2.9f, 8.8f, "middle")]
	[InlineData(0f, 9f, "jump")]
	[InlineData(3f, 2f, "right")]
	[InlineData(-3f, 2f, "left")]
	public void TheKeeperPicksHisActionByTheBallsOffsetAndHeight(float x, float y, string action) {
		Main mn = Ready();
		mn.ball.transform.position = new Vector3(x, y, 15f);
		Do("run 0.02");
		Assert.Equal(action, Engine.Find("keeper").animation.clip.name);
	}

	[Fact]
	public void TheKeeperGivesUpOnABallFarToTheSide() {
		Main mn = Ready();
		Animation keeper = Engine.Find("keeper").animation;
		string before = keeper.clip.name;
		mn.ball.transform.position = new Vector3(11f, 2f, 15f);
		Do("run 0.02");
		mn.ball.transform.position = new Vector3(0f, 2f, 15f);
		Do("run 0.02");
		Assert.Equal(before, keeper.clip.name);
	}

	// As a player would: the shot is aimed where the scene shows the bonus (a moving one where it
	// will be when the ball gets there), low enough to pass over the keeper, high for the corner
	// pads, and taken again with the next ball when the keeper or another bonus gets in the way.
	[Theory]
	[InlineData(-1, "multiplys", 400)]
	[InlineData(-1, "ArcadeHittest/b3", 450)]
	[InlineData(GameStatic.MODE_TIMED, "TargetBoard", 400)]
	[InlineData(GameStatic.MODE_TIMED, "TimeBonus/bonus", 400)]
	public void AShotThroughABonusAddsItsValue(int mode, string bonus, int height) {
		Main mn = Ready(mode);
		for (int shot = 0; shot < 15; shot++) {
			GameObject target = Engine.Find(bonus);
			if (!target.activeInHierarchy) {
				Do(Straight, "run 3.3");
				continue;
			}
			foreach (Transform pad in target.transform)
				if (pad.gameObject.activeSelf && pad.name != "Label")
					target = pad.gameObject;
			float x = target.transform.position.x;
			Transform up = target.transform.parent;
			multipadMover mover = up != null ? up.GetComponent<multipadMover>() : null;
			if (mover != null) {
				float edge = mover.limitObj.transform.Find("TR").position.x;
				x += mover.speed * 1.8f;
				if (Mathf.Abs(x) > edge)
					x = Mathf.Sign(x) * 2f * edge - x;
			}
			int score = mn.currGm.GetScore(), time = 0;
			Do(Aim(mn, x, height));
			for (int i = 0; i < 150 && Label(board) == ""; i++) {
				time = mn.currGm.GetTimeLeft();
				Do("run 0.02");
			}
			int points = mn.currGm.GetScore() - score, seconds = mn.currGm.GetTimeLeft() - time;
			string shown = Label(board);
			int multiple = mn.multiple;
			Do("run 1.1");
			if (bonus == "multiplys" && shown.StartsWith("10x")) {
				Assert.Equal("10" + target.name, shown);
				Assert.Equal(10 * int.Parse(target.name.Substring(1)), points);
				return;
			}
			if (bonus == "ArcadeHittest/b3" && shown == "30") {
				Assert.Equal(30, points);
				return;
			}
			if (bonus == "TargetBoard" && shown.EndsWith(" SECS") && seconds < 4) {
				Assert.Equal("+" + seconds + " SECS", shown);
				Assert.Equal(30 * seconds * multiple, points);
				return;
			}
			if (bonus == "TimeBonus/bonus" && shown == "+5 SECS") {
				Assert.Equal(5, seconds);
				Assert.Equal(10, points);
				return;
			}
		}
		Assert.Fail("no shot won " + bonus);
	}
}
