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
	[InlineData(0f, 3f, 20.6f, 0f, 5f, 10f, "MISS")]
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
		mn.ball.transform.position = new Vector3(x, y, 17f);
		Do("run 0.02");
		Assert.Equal(action, Engine.Find("keeper").animation.clip.name);
	}

	[Fact]
	public void TheKeeperGivesUpOnABallFarToTheSide() {
		Main mn = Ready();
		Animation keeper = Engine.Find("keeper").animation;
		string before = keeper.clip.name;
		mn.ball.transform.position = new Vector3(11f, 2f, 17f);
		Do("run 0.02");
		mn.ball.transform.position = new Vector3(0f, 2f, 17f);
		Do("run 0.02");
		Assert.Equal(before, keeper.clip.name);
	}

	// Only PART of the bonus ROOT is shown, put on the ball's path short of the goal.
	[Theory]
	[InlineData(-1, "multiplys", "x5", "10x5", 50, 0)]
	[InlineData(-1, "multiplys", "x10", "10x10", 100, 0)]
	[InlineData(-1, "ArcadeHittest", "a3", "30", 30, 0)]
	[InlineData(GameStatic.MODE_TIMED, "TargetBoard", "back", "+1 SECS", 30, 1)]
	[InlineData(GameStatic.MODE_TIMED, "TargetBoard", "middle", "+2 SECS", 60, 2)]
	[InlineData(GameStatic.MODE_TIMED, "TargetBoard", "front", "+3 SECS", 90, 3)]
	[InlineData(GameStatic.MODE_TIMED, "TimeBonus", "bonus", "+5 SECS", 10, 5)]
	public void ABonusOnTheBallsPathAddsItsValue(int mode, string root, string part, string shown, int points, int seconds) {
		Main mn = Ready(mode);
		Do(Straight, "run 1.4");
		GameObject bonus = Engine.Find(root);
		foreach (Transform t in bonus.transform)
			t.gameObject.SetActive(t.name == part);
		bonus.SetActive(true);
		Rigidbody ball = mn.ball.rigidbody;
		float ahead = (17.5f - ball.position.z) / ball.velocity.z;
		Engine.Find(root + "/" + part).transform.position = ball.position + ball.velocity * ahead + Physics.gravity * (ahead * ahead / 2f);
		int time = 0;
		for (int i = 0; i < 30 && Label(board) == ""; i++) {
			time = mn.currGm.GetTimeLeft();
			Do("run 0.02");
		}
		Assert.Equal(shown, Label(board));
		Assert.Equal(points, mn.currGm.GetScore());
		Assert.Equal(time + seconds, mn.currGm.GetTimeLeft());
	}
}
