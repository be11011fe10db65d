using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Keeps the last invitation Google Play handed over. The one instance exists from the start, so
/// Instance can be read before Setup; nothing arrives until Setup has registered.
/// </summary>
public class InvitationManager {

	private static InvitationManager sInstance = new InvitationManager();

	private Invitation mInvitation = null;
	private bool mShouldAutoAccept = false;

	private InvitationManager() {
	}

	public static InvitationManager Instance {
		get {
			return sInstance;
		}
	}

	public Invitation Invitation {
		get {
			return mInvitation;
		}
	}

	public bool ShouldAutoAccept {
		get {
			return mShouldAutoAccept;
		}
	}

	public void Setup() {
		PlayGamesPlatform.Instance.RegisterInvitationDelegate((Invitation invitation, bool shouldAutoAccept) => {
			mInvitation = invitation;
			mShouldAutoAccept = shouldAutoAccept;
		});
	}

	public void Clear() {
		mInvitation = null;
		mShouldAutoAccept = false;
	}

	public void DeclineInvitation() {
		if (mInvitation != null) {
			PlayGamesPlatform.Instance.RealTime.DeclineInvitation(mInvitation.InvitationId);
		}
		Clear();
	}
}
