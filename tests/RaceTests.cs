/*
 * Plays online races against the fake Google Play: race signs in on Android, accepts an
 * invitation, plays past the countdown and returns the Mode_Online component, and the tests then
 * feed messages in and read the logged sends. Each message goes as three bytes: the type's
 * character code, the score and the level.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class RaceTests : Play {
	// Signs in from the menu, accepts an invitation from "rival" and plays Main past its countdown.
	Mode_Online race() {
		Load("Interfaces", RuntimePlatform.Android);
		Do("run 0.1", "send UI OnGooglePlay", "invite inv1 rival", "run 0.1", "send UI OnAccept", "run 6");
		Assert.True(Camera.main.GetComponent<Main>().canStart);
		return Camera.main.GetComponent<Mode_Online>();
	}

	[Fact]
	public void ARaceSendsUpdateAndFinishAndTheSummaryWaitsForTheOpponent() {
		Assert.NotNull(race());
		// The message command delivers U with score 30 and level 1 from rival.
		Do("message rival U 30 1");
		Assert.Equal(30, RaceManager.Instance.GetPlayerScores["rival"]);
		Do(Straight, "run 2.5");
		// After the goal the update carries 85 for U, score 10 and level 1; a second later the
		// finish carries 70 for F.
		Assert.True(Logged("Google Play: SendMessageToAll U [85,10,1] (reliable)"));
		Do("run 1");
		Assert.True(Logged("Google Play: SendMessageToAll F [70,10,1] (reliable)"));
		// Finishing first leaves the mode at WAITING and the summary hidden until the rival's
		// finish arrives.
		Assert.Equal(GameManager.WAITING, GameManager.GetInstance().currMode);
		Assert.False(Active("HUDRoot/HUD/Summary"));
		Do("message rival F 40 2");
		Assert.Equal(40, RaceManager.Instance.GetPlayerScores["rival"]);
		Assert.True(Active("HUDRoot/HUD/Summary"));
		Assert.Equal("10", Label("HUDRoot/HUD/Summary/Score/Label"));
	}

	[Theory]
	[InlineData('U', false)]
	[InlineData('F', false)]
	[InlineData('F', true)]
	public void ARaceMessageGoesAsTypeScoreAndLevelBytesAndReadsBack(char type, bool fromSelf) {
		Mode_Online game = race();
		RaceManager rm = RaceManager.Instance;
		// Score 200 still fits in one byte, so it reads back as 200.
		rm.SendMsg(type.ToString(), new[] { "200", "3" });
		Assert.True(Logged("Google Play: SendMessageToAll " + type + " [" + (int)type + ",200,3] (reliable)"));
		string sender = fromSelf ? rm.GetMyParticipantId : "rival";
		// The sender decides which finish flag an F sets, own or opponent's; U sets neither.
		rm.OnRealTimeMessageReceived(true, sender, new byte[] { (byte)type, 200, 3 });
		Assert.Equal(200, rm.GetPlayerScores[sender]);
		Assert.Equal(type == 'F' && fromSelf, game.GetIsFinished);
		Assert.Equal(type == 'F' && !fromSelf, game.GetOppIsFinished);
	}

	[Theory]
	[InlineData("create", true, "Google Play: CreateWithInvitationScreen")]
	[InlineData("inbox", true, "Google Play: AcceptFromInbox")]
	[InlineData("accept", true, "Google Play: AcceptInvitation inv1")]
	[InlineData("inbox", false, "Google Play: AcceptFromInbox")]
	public void ARoomConnectsWhenSignedInAndOtherwiseFailsItsSetup(string call, bool signedIn, string line) {
		// Without the playActive sign-in each call is still logged, but the state is expected to
		// end as SetupFailed.
		PlayGamesPlatform.Activate();
		if (signedIn)
			playController.playActive();
		if (call == "create")
			RaceManager.CreateInvitationGame();
		else if (call == "inbox")
			RaceManager.AcceptFromInbox();
		else
			RaceManager.AcceptInvitation("inv1");
		Assert.Contains(Engine.Lines, l => l.StartsWith(line));
		Assert.Equal(signedIn ? RaceManager.RaceState.Playing : RaceManager.RaceState.SetupFailed, RaceManager.Instance.State);
		Assert.Equal(signedIn ? PlayGamesLocalUser.PlayerId : "", RaceManager.Instance.GetMyParticipantId);
	}
}
