/*
 * Joins a Google Play Games real-time room with one opponent and syncs score and level. A static
 * method creates the single instance and starts or accepts a room, with the instance acting as
 * listener. setEventListener subscribes to Mode_Online's SyncMessanger, so each of its events
 * sends a three-byte reliable message to all participants. Incoming messages update each sender's
 * score and the finish flags. OnRoomConnected stores this player's participant id, which incoming
 * FINISH messages are compared with.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

public class RaceManager : RealTimeMultiplayerListener{

	private GameObject cam;

	public Dictionary<string, int> GetPlayerScores{
		get{
			return mRaceScore;
		}
	}

	public string GetMyParticipantId{
		get{
			return mMyParticipantId;
		}
	}

	/// <summary>
	/// Must be called before messages are handled, since OnRealTimeMessageReceived ignores
	/// everything until cam is set.
	/// </summary>
	public void setEventListener(){
		cam = Camera.main.camera.gameObject;
		cam.GetComponent<Mode_Online>().SyncMessanger += new Mode_Online.EventHandler(evtListener);
	}

	/// <summary>
	/// Sends FINISH once the online game is finished, otherwise UPDATE, with score and level.
	/// </summary>
	private void evtListener (GameObject g) {
		// If the object has no Mode_Online component, nothing is sent.
		Mode_Online shortGame = g.GetComponent<Mode_Online>();
		if(shortGame != null){
			string type;
			string[] msg = new string[2];
			if(shortGame.GetIsFinished){
				type = MsgState.FINISH;
			}else{
				type = MsgState.UPDATE;
			}
			msg[0] = shortGame.GetScore().ToString();
			msg[1] = shortGame.GetCurrLevel().ToString();
			
			SendMsg(type,msg);
		}
	}
	
	/// <summary>
	/// Private, so instances come only from the static room methods, each of which replaces
	/// sInstance.
	/// </summary>
	private RaceManager() {
		mRoomSetupStartTime = Time.time;
	}
	private static RaceManager sInstance = null;
	
	private const string RaceTrackName = "RaceTrack";
	private const int QuickGameOpponents = 1;
	private const int GameVariant = 0;
	private const int MinOpponents = 1;
	private const int MaxOpponents = 2;
	
	private float mRoomSetupStartTime;
	private RaceState mRaceState;
	
	// Score of each player
	private Dictionary<string, int> mRaceScore = new Dictionary<string, int>();
	private string mMyParticipantId = string.Empty;
	private string[] players = new string[2];
	
	public static void CreateInvitationGame() {
		sInstance = new RaceManager();
		
		// MinOpponents is passed as both minimum and maximum, so the room has exactly one
		// opponent.
		PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(
			MinOpponents,
			MinOpponents,
			GameVariant,
			sInstance);
	}
	
	public static void AcceptFromInbox() {
		sInstance = new RaceManager();
		PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(sInstance);
	}
	
	public static void AcceptInvitation(string inviteId) {
		sInstance = new RaceManager();
		PlayGamesPlatform.Instance.RealTime.AcceptInvitation(inviteId, sInstance);
	}
	
	public static RaceManager Instance {
		get {
			return sInstance;
		}
	}
	
	public void SendMsg(string type, string[] msg) {
		// The cast to byte keeps only the low 8 bits, so a score of 300 arrives as 44. int.Parse
		// throws if a part is not a number.
		byte[] payload = new byte[] {(byte)type[0], (byte)int.Parse(msg[0]), (byte)int.Parse(msg[1])};
			
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true,payload);
	}

	Participant GetSelf()
	{
		return PlayGamesPlatform.Instance.RealTime.GetSelf();
	}

	#region implemented abstract members of RealTimeMultiplayerListener
	
	public void OnRoomSetupProgress(float percent) {
		
	}
	
	public void OnPeersConnected(string[] participantIds) {
	}
	
	public void OnPeersDisconnected(string[] participantIds) {

	}
	
	public RaceState State {
		get {
			return mRaceState;
		}
	}
	
	public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data) {
		if(!cam){
			return;
		}
		Mode_Online shortGame = Camera.main.GetComponent<Mode_Online>();
		if(shortGame == null){
			return;
		}
		// Expected layout: byte 0 is the type's character, byte 1 the score (0 to 255), byte 2 the
		// level. Shorter messages are ignored.
		if(data == null || data.Length < 3){
			return;
		}
		string type = ((char)data[0]).ToString();
		// A byte, so the received score is always 0 to 255.
		int score = data[1];

		// Scores are kept per sender.
		mRaceScore[senderId] = score;
		if(type == MsgState.FINISH){
			Mode_Online self =Camera.main.GetComponent<Mode_Online>();
			// Relies on OnRoomConnected having set mMyParticipantId; until then it is empty and
			// every FINISH counts as the opponent's.
			if(senderId == mMyParticipantId){
				self.GetIsFinished = true;
			}else{
				self.GetOppIsFinished = true;
				// A player waiting for the opponent (mode 8) now gets the summary.
				if(GameManager.GetInstance().currMode == GameManager.WAITING){
					GameManager.GetInstance().currMode = GameStatic.MODE_OVER;
					GameObject.Find("HUDRoot/HUD").GetComponent<HUDController>().OnSummary();
				}
			}
		}
		
	}
	
	public void OnRoomConnected(bool success) {
		if(success)
		{
			mRaceState = RaceState.Playing;
			Debug.Log("my participant id got");
			// Stored so incoming messages can be told apart as this player's or the opponent's.
			mMyParticipantId = GetSelf().ParticipantId;
			Debug.Log("let game start!");
	
		} else {
			mRaceState = RaceState.SetupFailed;
			Debug.Log("Race setup failed");
		}
	}
	
	public void OnLeftRoom() {
		Debug.Log("left room");
	}

	#endregion

	public enum RaceState {
		SettingUp,
		Playing,
		Finished,
		Waiting,
		SetupFailed,
		Aborted,
	}
}
