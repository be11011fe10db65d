/*
 * Covers the title scene and its Android hooks: each mode button sets the mode, flips the panel
 * out and loads Main with that mode's component; rate, more games, exit and the ads are seen in
 * the engine's logged lines; Google Play sign-in and invitations lead into online play. The last
 * theory calls SDKCall's pause, over and pass counters directly to show where the ad page comes.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Theory]
	[InlineData(0, typeof(Mode_Aracde))]
	[InlineData(1, typeof(Mode_Timed))]
	[InlineData(2, typeof(Mode_Wall))]
	[InlineData(3, typeof(Mode_Tour))]
	[InlineData(4, typeof(Mode_Oneshot))]
	public void AModeButtonFlipsThePanelAndPlaysThatMode(int mode, Type component) {
		Load("Interfaces");
		Do("run 0.1", "send UI/Panel_Mode/Mode/Mode_" + mode + " OnClick");
		Assert.Equal(mode, GameManager.GetInstance().currMode);
		Assert.True(Engine.Find("UI/Panel_Mode").animation.IsPlaying("intro_flipout"));
		// Main is only expected after 1.5 more seconds, while the flip-out has been seen to start.
		Do("run 1.5");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.IsType(component, Camera.main.GetComponent<Main>().currGm);
	}

	[Fact]
	public void MenuExtrasReachTheStoreAndTheActivityAndTheAdsComeOnce() {
		Load("Interfaces", RuntimePlatform.Android);
		// Escape on the menu is expected to reach the Android manualExit call.
		Do("run 0.1", "send UI OnRate", "send UI OnMore", "key Escape");
		Assert.Contains(Engine.Lines, l => l.StartsWith("OpenURL: http://play.google.com/store/apps/details?id="));
		Assert.True(Logged("Android: onMoreGame()"));
		Assert.True(Logged("Android: manualExit()"));
		// A game and a return to the menu must not repeat the intro ad or the ad request: each
		// stays logged once.
		Do("send UI/Panel_Mode/Mode/Mode_0 OnClick", "run 2", "send HUDRoot/HUD OnMenu", "run 0.1");
		Assert.Equal("Interfaces", Application.loadedLevelName);
		Assert.Equal(1, Count("Android: showIntroAd()"));
		Assert.Equal(1, Count("Android: adRequestNew()"));
	}

	[Fact]
	public void GooglePlaySignsInAndAnAcceptedInvitationStartsTheRace() {
		playController.mStatusText = "Ready"; // left over by earlier tests
		Load("Interfaces", RuntimePlatform.Android);
		Do("run 0.1", "send UI OnGooglePlay");
		Engine.Find("UI/Popup").SetActive(true); // the popup up, as while signing in
		Do("run 0.1");
		// Once signed in, the popup is expected to read Auth Success! and the leaderboard UI to
		// have been shown.
		Assert.Equal("Auth Success!", Label("UI/Popup/Label"));
		Assert.True(Logged("Google Play: ShowLeaderboardUI"));
		// The invite command takes an id and a sender name; a trailing auto makes it accepted at
		// once, as the later test shows.
		Do("invite inv1 Rival", "run 0.1");
		Assert.True(Active("UI/Incoming"));
		Do("send UI OnAccept", "run 0.1");
		Assert.True(Logged("Google Play: AcceptInvitation inv1"));
		Assert.IsType<Mode_Online>(Camera.main.GetComponent<Main>().currGm);
	}

	[Fact]
	public void ADeclinedInvitationHidesThePanel() {
		Load("Interfaces", RuntimePlatform.Android);
		Do("run 0.1", "send UI OnGooglePlay", "invite inv1 Rival", "run 0.1", "send UI OnDecline", "run 0.1");
		Assert.True(Logged("Google Play: DeclineInvitation inv1"));
		Assert.False(Active("UI/Incoming"));
	}

	[Fact]
	public void AnAutoAcceptInvitationStartsTheRaceAtOnce() {
		Load("Interfaces", RuntimePlatform.Android);
		Do("run 0.1", "send UI OnGooglePlay", "invite inv1 Rival auto", "run 0.1");
		Assert.True(Logged("Google Play: AcceptInvitation inv1"));
		Assert.IsType<Mode_Online>(Camera.main.GetComponent<Main>().currGm);
	}

	[Fact]
	public void PlayShowsTheBannerAnAdEveryThirdPauseAndResumesOnContinueRetryAndMenu() {
		Ready(0, RuntimePlatform.Android);
		Assert.True(Logged("Android: showBanner()"));
		for (int i = 0; i < 3; i++)
			Do("send HUDRoot/HUD OnPause", "send HUDRoot/HUD OnContinue");
		Assert.Equal(1, Count("Android: showAdPage()"));
		Assert.Equal(3, Count("Android: resumePause()"));
		Do("send HUDRoot/HUD OnRetry", "run 0.1", "send HUDRoot/HUD OnMenu", "run 0.1");
		// Retry and menu each add a resume, bringing 3 to 5.
		Assert.Equal(5, Count("Android: resumePause()"));
	}

	// The other two counters stand at two, so only this one's third call may bring the ad.
	[Theory]
	[InlineData("pause")]
	[InlineData("over")]
	[InlineData("pass")]
	public void EachAdCounterShowsTheAdPageOnItsOwnThirdCall(string type) {
		// Only the platform is set, as SDKCall is used here without a scene.
		Application.platform = RuntimePlatform.Android;
		SDKCall sdk = SDKCall.GetInstance();
		foreach (string other in new[] { "pause", "over", "pass" })
			if (other != type)
				addCounts(sdk, other, 2);
		addCounts(sdk, type, 2);
		Assert.Equal(0, Count("Android: showAdPage()"));
		// The tested type gets five calls in all and only one of them brings the ad page; the nine
		// calls log eight showPause, one fewer, as the ad call is expected to show no pause.
		addCounts(sdk, type, 3);
		Assert.Equal(1, Count("Android: showAdPage()"));
		Assert.Equal(8, Count("Android: showPause()"));
	}

	static void addCounts(SDKCall sdk, string type, int times) {
		for (int i = 0; i < times; i++)
			sdk.addCount(type);
	}
}
