/*
 * Runs the main menu. Awake shows an intro ad once on Android. init finds the panels and wires
 * every mode button to onMode, and picking a mode plays a flip-out animation that Update waits out
 * before loading the main game scene. On Android, Update also copies playController's status text
 * into the popup and polls InvitationManager for a pending invitation. That invitation is either
 * auto-accepted as a one-shot match or shown in the Incoming panel for OnAccept or OnDecline.
 */
using UnityEngine;

public class UIMain : MonoBehaviour {
	UIPanel mode_panel;
	UIButton btnplay;
	UIPanel intro;
	UIPanel Popup;
	UILabel label;
    
	UIButton abort;
	UIPanel invPanel;

	bool flipChecking;
	bool isStarting;
	void Start () {

		init();
	
	}

	void Awake(){
		// The hasIntroShowed flag on the shared SDKCall stops the ad showing again when the menu
		// loads again.
		if(Application.platform ==  RuntimePlatform.Android && !SDKCall.GetInstance().hasIntroShowed){
			SDKCall.GetInstance().showIntroAd();
			SDKCall.GetInstance().hasIntroShowed = true;

		}
	}

	public void init(){

		mode_panel = gameObject.transform.FindChild("Panel_Mode").gameObject.GetComponent<UIPanel>();
        Popup = gameObject.transform.FindChild("Popup").GetComponent<UIPanel>();
        label = Popup.GetComponentInChildren<UILabel>();
        abort = Popup.GetComponentInChildren<UIButton>();

        GameManager.GetInstance ().currMode = GameManager.UI;
		btnplay = gameObject.transform.FindChild("Panel_Mode/Extra/PlayButton").GetComponent<UIButton>();
		invPanel = gameObject.transform.FindChild("Incoming").GetComponent<UIPanel>();

		onPlay ();
		NGUITools.SetActive(invPanel.gameObject,false);
		NGUITools.SetActive(Popup.gameObject,false);

		if (Application.platform == RuntimePlatform.Android)
			GooglePlayGames.PlayGamesPlatform.Activate();
		initAd ();


	}

	void initAd(){
        SDKCall.GetInstance().requestBanner();
		Debug.Log("try calling banner request");
	}
	public void onPlay(){
		NGUITools.SetActive(mode_panel.gameObject,true);
		UIButton[] btns = mode_panel.transform.FindChild("Mode").GetComponentsInChildren<UIButton>();
		foreach(UIButton btn in btns){
			btn.gameObject.AddComponent<UIEventListener>();
			// onClick is assigned, not added, so each click calls onMode once.
			UIEventListener.Get(btn.gameObject).onClick = onMode;
		}
	}
	public void OnGooglePlay(){
		if (Application.platform == RuntimePlatform.Android) {
			playController.playActive ();
            // The play button stays hidden until hidePopup shows it again.
            NGUITools.SetActive(btnplay.gameObject, false);
            InvitationManager.Instance.Setup();

            if (playController.Authenticated)
            {
                Social.ShowLeaderboardUI();
            }

        }
	}
    public void OnRate(){
		string url = "http://play.google.com/store/apps/details?id=com.meldato.touchsoccer"; 
			Application.OpenURL(url);
    }
    public void OnMore(){
		MonoBehaviour.print("onMore");
		SDKCall.GetInstance().onMoreGame();

    }
	void onMode(GameObject btn ){
	
		// The sixth character of the button name is the mode number, so "Mode_2" yields 2; a
		// shorter name or a non-digit makes Substring or int.Parse throw.
		string s = btn.name.Substring(5,1);
		GameManager.GetInstance().currMode = int.Parse(s);
		tweenFlipOut() ;

	}
	void tweenFlipOut(){
		mode_panel.animation.Play("intro_flipout");
		// Update polls this flag and loads the game only once the animation has stopped.
		flipChecking = true;

	}
	void startGame(){

		Global.GetInstance().loadName = GameStatic.GAME_MAIN;
		Application.LoadLevel(Global.GetInstance().loadName);
	}
    public void hideInvite(){
        NGUITools.SetActive(abort.gameObject, false);
        NGUITools.SetActive(Popup.gameObject, false);
    }
	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){

			SDKCall.GetInstance().manualExit();
		}
		if(flipChecking && !mode_panel.animation.isPlaying)startGame();
		if (Application.platform != RuntimePlatform.Android)
			return;



        // While the popup is shown, its label follows the status text; once it is hidden,
        // hidePopup is scheduled two seconds later unless a call is already pending.
        if (Popup.gameObject.activeSelf)
        {
            label.text = playController.mStatusText;
        }
        else if(!IsInvoking("hidePopup"))
        {
            Invoke("hidePopup", 2f);
        }
        checkInvitation();

	}
	public void OnAccept(){
		RaceManager.AcceptInvitation(InvitationManager.Instance.Invitation.InvitationId);
	  
        hidePopup();
		isStarting = true;
		Debug.Log("noAccept & startGame");
		// currMode is set before startGame loads the main scene.
		GameManager.GetInstance().currMode = GameStatic.MODE_ONESHOT;
		startGame();


	}
	public void OnDecline(){

		InvitationManager.Instance.DeclineInvitation ();
		NGUITools.SetActive(invPanel.gameObject,false);
	}
	void checkInvitation(){
		// Once a match is starting, further invitations are ignored.
		if(isStarting)return;
		GooglePlayGames.BasicApi.Multiplayer.Invitation inv = InvitationManager.Instance.Invitation;
		if(inv != null){ 
			// The auto-accept path clears, accepts and starts a one-shot match without showing the
			// Incoming panel.
			if(InvitationManager.Instance.ShouldAutoAccept){
				InvitationManager.Instance.Clear();
				RaceManager.AcceptInvitation(inv.InvitationId);
                hidePopup();
                isStarting = true;
				MonoBehaviour.print("auto accept & start");
				GameManager.GetInstance().currMode = GameStatic.MODE_ONESHOT;
				startGame();



			}else{
				// This runs on every poll while the invitation remains.
				NGUITools.SetActive(invPanel.gameObject,true);
				MonoBehaviour.print("show inv panel");
			}

		}
		
	}
    private void hidePopup()
    {
        NGUITools.SetActive(Popup.gameObject, false);
        NGUITools.SetActive(btnplay.gameObject, true);
    }
	
	
	
}
