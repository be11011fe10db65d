// Plain stand-in for the Google Play Games service: sign-in, leaderboards and the host's delivery
// of invitations and messages.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {

		private static PlayGamesPlatform sInstance = null;

		private PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();
		private RealTimeMultiplayerClient mRealTime;
		private InvitationReceivedDelegate mInvitationDelegate = null;

		private PlayGamesPlatform() {
			mRealTime = new RealTimeMultiplayerClient(mLocalUser);
		}

		/// <summary>
		/// Created on first use.
		/// </summary>
		public static PlayGamesPlatform Instance {
			get {
				if (sInstance == null) {
					sInstance = new PlayGamesPlatform();
				}
				return sInstance;
			}
		}

		/// <summary>
		/// Makes Instance the active social platform.
		/// </summary>
		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser {
			get {
				return mLocalUser;
			}
		}

		public IRealTimeMultiplayerClient RealTime {
			get {
				return mRealTime;
			}
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			Debug.Log("Google Play: ReportScore board " + board + " score " + score);
			if (callback != null) {
				callback(true);
			}
		}

		public void ShowLeaderboardUI() {
			Debug.Log("Google Play: ShowLeaderboardUI");
		}

		public void RegisterInvitationDelegate(InvitationReceivedDelegate deleg) {
			mInvitationDelegate = deleg;
		}

		/// <summary>
		/// Host side: an invitation arrives and goes to the registered invitation delegate.
		/// </summary>
		public void DeliverInvitation(string invitationId, string inviterName, bool shouldAutoAccept) {
			if (mInvitationDelegate == null) {
				Debug.Log("Google Play: invitation " + invitationId + " from " + inviterName + " dropped, no invitation delegate");
				return;
			}
			Debug.Log("Google Play: invitation " + invitationId + " from " + inviterName + (shouldAutoAccept ? " (auto accept)" : ""));
			Invitation invitation = new Invitation(invitationId, new Participant(inviterName, inviterName));
			mInvitationDelegate(invitation, shouldAutoAccept);
		}

		/// <summary>
		/// Host side: a reliable message from senderId arrives and goes to the current room
		/// listener.
		/// </summary>
		public void DeliverMessage(string senderId, byte[] data) {
			mRealTime.DeliverMessage(senderId, data);
		}
	}

	/// <summary>
	/// Sign-in always succeeds at once as one fixed local player.
	/// </summary>
	public class PlayGamesLocalUser : ILocalUser {

		public const string PlayerId = "local_player";
		public const string PlayerName = "Local Player";

		private bool mAuthenticated = false;

		public void Authenticate(Action<bool> callback) {
			mAuthenticated = true;
			Debug.Log("Google Play: signed in as " + PlayerName + " (" + PlayerId + ")");
			if (callback != null) {
				callback(true);
			}
		}

		public bool authenticated {
			get {
				return mAuthenticated;
			}
		}

		public string id {
			get {
				return mAuthenticated ? PlayerId : string.Empty;
			}
		}

		public string userName {
			get {
				return mAuthenticated ? PlayerName : string.Empty;
			}
		}
	}
}
