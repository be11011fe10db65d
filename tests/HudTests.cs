/*
 * Drives the HUD through Play's scripted commands and reads its labels: the live score and level,
 * the pause menu that stops time, retry and menu, the end summary with its record, the clock's
 * colours and the leaderboard each mode posts to. Each test starts from Ready, so a shot can be
 * taken at once.
 */
using UnityEngine;
using Xunit;

public class HudTests : Play {
	const string hud = "HUDRoot/HUD/";

	[Fact]
	public void PlayShowsLiveAndPauseFreezesIt() {
		Ready(1);
		Assert.Equal("0", Label(hud + "Anchor_TL/TLLabel"));
		Assert.Equal("1", Label(hud + "Anchor_TR/TRLabel"));
		// A straight swipe and 2.5 seconds are expected to land one goal worth 10 in mode 1.
		Do(Straight, "run 2.5");
		Assert.Equal("10", Label(hud + "Anchor_TL/TLLabel"));
		Do("key Escape");
		// The clock is read after the pause so that two more seconds can be shown not to move it.
		string time = Label(hud + "Anchor_Head/Label");
		Do("run 2");
		Assert.True(Active(hud + "PauseMenu/Continue"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(time, Label(hud + "Anchor_Head/Label"));
		Do("send HUDRoot/HUD OnContinue", "run 2");
		Assert.False(Active(hud + "PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		// After continuing, two seconds of play take two off the frozen reading: 57 would become
		// 55.
		Assert.Equal(int.Parse(time) - 2, int.Parse(Label(hud + "Anchor_Head/Label")));
	}

	[Fact]
	public void RetryRestartsTheModeAndMenuLeaves() {
		Ready(1);
		// Retry is sent from the pause menu; after 0.1 seconds the score is back to 0, the clock
		// to 60 and the mode is still 1.
		Do(Straight, "run 5", "send HUDRoot/HUD OnPause", "send HUDRoot/HUD OnRetry", "run 0.1");
		Assert.Equal("0", Label(hud + "Anchor_TL/TLLabel"));
		Assert.Equal("60", Label(hud + "Anchor_Head/Label"));
		Assert.Equal(1, GameManager.GetInstance().currMode);
		Do("send HUDRoot/HUD OnMenu", "run 0.02");
		Assert.Equal("Interfaces", Application.loadedLevelName);
	}

	// One shot: a goal, then the miss that ends it.
	[Fact]
	public void SummaryShowsScoreAndRecordAndLeaderboardPostsIt() {
		// A stored best of 5 under mode 4's key is below the 10 the goal earns, so the summary
		// should show 10 and flag a new record.
		PlayerPrefs.SetInt("4_hiscore", 5);
		Ready(4);
		Assert.Equal("1", Label(hud + "Anchor_Head/Label"));
		Do(Straight, "run 3", Wide, "run 4");
		Assert.Equal("10", Label(hud + "Summary/Score/Label"));
		Assert.Equal("10", Label(hud + "Summary/HIScore/Label"));
		Assert.True(Active(hud + "Summary/newRec"));
		Do("send HUDRoot/HUD OnLeaderboard");
		Assert.True(Logged("Leaderboard: " + GameStatic.BOARD_ONESHOT + ": 10"));
	}

	[Theory]
	[InlineData(50, true, "50")]
	[InlineData(0, false, "0")]
	public void NoRecordBelowTheStoredScoreNorForZero(int stored, bool goal, string hiscore) {
		// A stored 50 beats the 10 of a goal; a stored 0 with no goal is only tied by a score of
		// 0; neither counts as a record.
		PlayerPrefs.SetInt("4_hiscore", stored);
		Ready(4);
		if (goal)
			Do(Straight, "run 3");
		Do(Wide, "run 4");
		Assert.Equal(hiscore, Label(hud + "Summary/HIScore/Label"));
		Assert.False(Active(hud + "Summary/newRec"));
	}

	[Theory]
	[InlineData(3, "red")]
	[InlineData(4, "yellow")]
	[InlineData(8, "yellow")]
	[InlineData(9, "white")]
	public void TimeTurnsYellowTo8AndRedAt3(int left, string colour) {
		Main mn = Ready(1);
		// The argument is the difference from the current clock, so the call adds it: a clock at
		// 60 and a target of 3 pass -57.
		mn.currGm.SetTimeLeft(left - mn.currGm.GetTimeLeft());
		Do("run 0.02");
		Assert.Equal(left.ToString(), Label(hud + "Anchor_Head/Label"));
		// The expected colour is read by name from Color's static property, "red" giving
		// Color.red.
		Assert.Equal(typeof(Color).GetProperty(colour).GetValue(null), Engine.Find(hud + "Anchor_Head/Label").GetComponent<UILabel>().color);
	}

	[Theory]
	[InlineData(1, nameof(GameStatic.BOARD_TIMED))]
	[InlineData(2, nameof(GameStatic.BOARD_WALL))]
	[InlineData(3, nameof(GameStatic.BOARD_TOUR))]
	[InlineData(4, nameof(GameStatic.BOARD_ONESHOT))]
	public void LeaderboardIsTheMode(int mode, string board) {
		Ready(mode);
		// Escape opens the pause menu; the board id comes by reflection from the GameStatic field
		// named in the data, and the score posted is 0 as no shot was taken.
		Do("key Escape", "send HUDRoot/HUD OnLeaderboard");
		Assert.True(Logged("Leaderboard: " + typeof(GameStatic).GetField(board).GetValue(null) + ": 0"));
	}
}
