using UnityEngine;
using Xunit;

public class ShootTests : Play {
	[Fact]
	public void AStraightSwipeKicksAndScores() {
		Main mn = Ready();
		Vector3 cam = Camera.main.transform.position;
		Do(Straight);
		Assert.True(Logged("Sound: kicks"));
		Do("run 1");
		Assert.NotEqual(cam, Camera.main.transform.position);
		Do("run 1.2");
		Assert.Equal("10", Label("ScoreBoard/Label"));
		Assert.True(Logged("Sound: gol_1") || Logged("Sound: gol_2"));
		Assert.Equal(10, mn.currGm.GetScore());
		Do("run 1.1");
		Assert.Equal("", Label("ScoreBoard/Label"));
	}
}
