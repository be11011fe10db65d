/*
 * Checks the rules of each game mode: the one-time play guide, ball modes ending on their last
 * miss, clock modes ending when time is up, a tour round leading on at its target, and the figures
 * LevelController and GameManager give for tour targets, wall players, level thresholds and stored
 * best scores. Mode 6 is expected once a game is over and 7 between tour levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests : Play {
	const string guide = "HUDRoot/PlayGuide";
	const string limit = "HUDRoot/HUD/Anchor_Head/Label";
	const string summary = "HUDRoot/HUD/Summary";

	[Fact]
	public void TheGuideShowsTwoHintsOnceEver() {
		Ready();
		Assert.True(Active(guide));
		string first = Label(guide + "/Canvas/Label");
		// A tap at the middle of the screen hides the first hint; after one missed shot the second
		// one shows.
		Do("tap 240 400");
		Assert.False(Active(guide));
		Do(Wide, "run 3.5");
		Assert.True(Active(guide));
		Assert.NotEqual(first, Label(guide + "/Canvas/Label"));
		Do("tap 240 400");
		// Dismissing the second hint removes the guide object, not only hides it.
		Assert.Null(Engine.Find(guide));
		// The next run reads the prefs file afresh.
		PlayerPrefs.Path = PlayerPrefs.Path;
		Ready();
		Assert.Null(Engine.Find(guide));
	}

	[Theory]
	[InlineData(0, 12, false)]
	[InlineData(2, 12, true)]
	[InlineData(4, 1, true)]
	public void BallModesEndOnTheirLastMiss(int mode, int balls, bool ends) {
		Ready(mode);
		// All but the last ball miss: mode 0 after 12 misses still goes on, while mode 2 ends on
		// its 12th and mode 4 on its only ball.
		for (int i = 1; i < balls; i++)
			Do(Wide, "run 3.5");
		Assert.False(Active(summary));
		Do(Wide, "run 3.5");
		Assert.Equal(balls, Count("Sound: miss"));
		Assert.Equal(ends, Active(summary));
		// currMode turns 6 when the game ends and otherwise stays the mode.
		Assert.Equal(ends ? 6 : mode, GameManager.GetInstance().currMode);
	}

	// In tour a round that ends below its target ends the game as the timed mode does.
	[Theory]
	[InlineData(1, 60)]
	[InlineData(3, 30)]
	public void ClockModesEndInTheSummaryWhenTheTimeIsUp(int mode, int seconds) {
		Ready(mode);
		Assert.Equal(seconds.ToString(), Label(limit));
		// One second short of the limit the clock reads 1; two more seconds pass the end.
		Do("run " + (seconds - 1));
		Assert.Equal("1", Label(limit));
		Assert.False(Active(summary));
		Do("run 2");
		Assert.True(Active(summary));
		Assert.Equal(6, GameManager.GetInstance().currMode);
	}

	[Fact]
	public void ATourRoundAtItsTargetLeadsToTheNextLevel() {
		GameModeBasic gm = (GameModeBasic)Ready(3).currGm;
		// Score 300 is level 1's tour target and one second remains, so the round ends exactly at
		// its target.
		gm.score = 300;
		gm.currTimeLeft = 1;
		Do("run 2");
		Assert.Equal(7, GameManager.GetInstance().currMode);
		Assert.True(Active("HUDRoot/HUD/RoundUp"));
		Do("send HUDRoot/HUD nextLevel", "run 0.1");
		Assert.False(Active("HUDRoot/HUD/RoundUp"));
		Assert.Equal("2", Label("HUDRoot/HUD/Anchor_TR/TRLabel"));
		// The tour label at level 2 is expected to show that level's target, 650.
		Assert.Equal("650", Label("HUDRoot/HUD/Anchor_TL_Tour/TLLabel"));
		Assert.Equal("30", Label(limit));
	}

	[Theory]
	[InlineData(1, 300)]
	[InlineData(2, 650)]
	[InlineData(3, 1000)]
	[InlineData(4, 1500)]
	[InlineData(6, 2500)]
	public void TourTargetsRiseWithTheLevel(int level, int target) {
		Assert.Equal(target, LevelController.getTourTarget(level));
	}

	// Wall mode's count is fixed per level band; other modes roll the band's count at its chance.
	[Theory]
	[InlineData(1, 1, 0, 0f)]
	[InlineData(2, 1, 0, 0f)]
	[InlineData(3, 2, 1, 0.3f)]
	[InlineData(4, 2, 1, 0.3f)]
	[InlineData(5, 3, 2, 0.35f)]
	[InlineData(7, 3, 2, 0.35f)]
	[InlineData(8, 4, 3, 0.4f)]
	public void WallPlayersPerLevel(int level, int wall, int normal, float chance) {
		Assert.Equal(wall, LevelController.getWallNum(level));
		// Of 4000 rolls the share bringing players must lie within 0.02 of the chance: 0.3 allows
		// 0.28 to 0.32, or 1120 to 1280 rolls.
		int[] rolls = Enumerable.Range(0, 4000).Select(i => LevelController.getNormalWallNum(level)).ToArray();
		Assert.All(rolls, n => Assert.True(n == 0 || n == normal));
		Assert.InRange(rolls.Count(n => n > 0) / 4000f, chance - 0.02f, chance + 0.02f);
	}

	[Theory]
	[InlineData(0, 1, 350, 350)]
	[InlineData(350, 1, 0, 350)]
	[InlineData(1000, 2, 50, 1050)]
	[InlineData(2200, 3, -100, 2100)]
	public void LevelThresholdSumsTheLevels(int score, int level, int left, int threshold) {
		// The result is the points still needed and the threshold, which grows by 350 times the
		// level: 350, 1050, 2100; so 2200 at level 3 leaves 2100 - 2200 = -100.
		Assert.Equal(new[] { left, threshold }, LevelController.parseLevel(score, level));
	}

	[Fact]
	public void TheHiScoreKeepsTheHigherScorePerMode() {
		Assert.Equal(50, GameManager.HiScore(50, 1));
		Assert.Equal(50, GameManager.HiScore(30, 1));
		Assert.Equal(20, GameManager.HiScore(20, 2));
		// After the prefs are reloaded, mode 1's 50 is still stored, so 70 replaces it and mode
		// 2's 20 stays.
		PlayerPrefs.Path = PlayerPrefs.Path;
		Assert.Equal(70, GameManager.HiScore(70, 1));
		Assert.Equal(70, PlayerPrefs.GetInt("1_hiscore"));
		Assert.Equal(20, PlayerPrefs.GetInt("2_hiscore"));
	}
}
