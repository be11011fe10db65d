// Plain stand-in for the Google Play Games real-time multiplayer service: rooms connect at once
// when the local player is signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.Multiplayer {

	public interface RealTimeMultiplayerListener {
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class Participant {

		private string mParticipantId;
		private string mDisplayName;

		public Participant(string participantId, string displayName) {
			mParticipantId = participantId;
			mDisplayName = displayName;
		}

		public string ParticipantId {
			get {
				return mParticipantId;
			}
		}

		public string DisplayName {
			get {
				return mDisplayName;
			}
		}
	}

	public class Invitation {

		private string mInvitationId;
		private Participant mInviter;

		public Invitation(string invitationId, Participant inviter) {
			mInvitationId = invitationId;
			mInviter = inviter;
		}

		public string InvitationId {
			get {
				return mInvitationId;
			}
		}

		public Participant Inviter {
			get {
				return mInviter;
			}
		}
	}

	public class TurnBasedMatch {
	}

	public interface IRealTimeMultiplayerClient {
		void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
		void AcceptFromInbox(RealTimeMultiplayerListener listener);
		void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener);
		void DeclineInvitation(string invitationId);
		void SendMessageToAll(bool reliable, byte[] data);
		Participant GetSelf();
	}

	/// <summary>
	/// Creating or accepting a room makes its listener the current one and connects it, or fails
	/// it when the local player is not signed in.
	/// </summary>
	internal class RealTimeMultiplayerClient : IRealTimeMultiplayerClient {

		private ILocalUser mLocalUser;
		private RealTimeMultiplayerListener mListener = null;

		internal RealTimeMultiplayerClient(ILocalUser localUser) {
			mLocalUser = localUser;
		}

		/// <summary>
		/// No invitation screen is shown, unlike the real client. The room connects at once, with
		/// no OnRoomSetupProgress calls.
		/// </summary>
		public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
			Debug.Log("Google Play: CreateWithInvitationScreen opponents " + minOpponents + " to " + maxOpponents + " variant " + variant);
			ConnectRoom(listener);
		}

		public void AcceptFromInbox(RealTimeMultiplayerListener listener) {
			Debug.Log("Google Play: AcceptFromInbox");
			ConnectRoom(listener);
		}

		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener) {
			Debug.Log("Google Play: AcceptInvitation " + invitationId);
			ConnectRoom(listener);
		}

		/// <summary>
		/// Only logs here; the real client declines the invitation with the service.
		/// </summary>
		public void DeclineInvitation(string invitationId) {
			Debug.Log("Google Play: DeclineInvitation " + invitationId);
		}

		/// <summary>
		/// Only logs here, and no peer receives anything, whereas the real client sends the data to
		/// every connected participant.
		/// </summary>
		public void SendMessageToAll(bool reliable, byte[] data) {
			Debug.Log("Google Play: SendMessageToAll " + Describe(data) + (reliable ? " (reliable)" : " (unreliable)"));
		}

		public Participant GetSelf() {
			return new Participant(mLocalUser.id, mLocalUser.userName);
		}

		internal void DeliverMessage(string senderId, byte[] data) {
			if (mListener == null) {
				Debug.Log("Google Play: message from " + senderId + " dropped, no room " + Describe(data));
				return;
			}
			Debug.Log("Google Play: message from " + senderId + " " + Describe(data));
			mListener.OnRealTimeMessageReceived(true, senderId, data);
		}

		private void ConnectRoom(RealTimeMultiplayerListener listener) {
			if (mLocalUser.authenticated) {
				mListener = listener;
				Debug.Log("Google Play: room connected as " + mLocalUser.id);
				if (listener != null) {
					listener.OnRoomConnected(true);
				}
			} else {
				mListener = null;
				Debug.Log("Google Play: room setup failed, not signed in");
				if (listener != null) {
					listener.OnRoomConnected(false);
				}
			}
		}

		/// <summary>
		/// The first byte as a character (its type), then all bytes as comma-separated numbers, as
		/// in "U [85,10,1]".
		/// </summary>
		private static string Describe(byte[] data) {
			if (data == null || data.Length == 0) {
				return "- []";
			}
			char type = (char)data[0];
			string typeText = (type >= ' ' && type <= '~') ? type.ToString() : "?";
			return typeText + " [" + string.Join(",", data) + "]";
		}
	}
}
