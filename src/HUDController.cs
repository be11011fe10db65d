/*
 * Drives the in-game NGUI overlay. It finds its child widgets once at start, then each frame
 * copies score, level, target and time or balls left from Main's current game into labels, and
 * lets Escape toggle pause. The pause, retry, menu, summary and round-up handlers change
 * GameManager's currMode and keep the previous value in lastMode so it can be restored, then
 * switch which panels are visible. showHeadHud keeps the head widgets and the mode banner from
 * showing at the same time. Leaderboard calls go through Social, and only report once
 * playController says the player is authenticated.
 */
using UnityEngine;

public class HUDController : MonoBehaviour {

	UILabel TLLabel;
	UILabel TRLabel;
	UILabel targetLabel;

	
	UILabel limit;
	UILabel level;
	UISprite TL_2nd;


	UILabel Username;
	UILabel OppName;
	UISprite TRSprite;





	UIPanel multiPanel;
	UILabel[] multiNames;
	UILabel[] multiScores;
	UILabel[] multiLevels;
	UILabel LevelUp;
    UITexture _ad;

	UIAnchor pauseMenu;
	UIButton pauseBtn;
	UIButton contiBtn;

	float retryStartY;
	float menuStartY;

	
	/// <summary>
	/// The four head anchors that showHeadHud turns on and off together; init fills the list once.
	/// </summary>
	BetterList<UIWidget> HeadHud;

	UIAnchor sumCanvas;
	UILabel score;
	UILabel hiscore;
	UISprite newRec;
	UISprite banner;

	UIWidget roundPanel;
	UISprite roundSprite;

	UIPanel guide;

	Main mn;
	bool initDone;

	static System.Action<bool> ck;

	void Start () {
		init ();
	}

	/// <summary>
	/// Shows or hides the round-up summary between levels. With on set, the summary canvas is shown
	/// only in break-pass mode.
	/// </summary>
	public void OnRound(bool on = true)
	{
		// This runs before the mode check, so a call with on set in any other mode still hides the
		// head HUD and shows the banner, but shows no summary.
		showHeadHud(!on);

		if (on)
		{
			print ("onRound");
			if (GameManager.GetInstance ().currMode != GameStatic.MODE_BREAKPASS)
			{
				return;
			}
			NGUITools.SetActive(sumCanvas.gameObject, true);
			NGUITools.SetActive(roundPanel.gameObject, true);
			
			NGUITools.SetActive(pauseBtn.gameObject, false);
			showBanner();
			// Shifts the summary 40 pixels down while the round-up is shown; the else branch puts
			// it back to 0.
			sumCanvas.pixelOffset.y = -40f;
			
			int val = mn.currGm.GetScore ();
			
			score.text = val.ToString ();
			
			// The high-score label is reused here to show the target of the next level,
			// GetCurrLevel() + 1.
			hiscore.text = LevelController.getTourTarget (mn.currGm.GetCurrLevel () + 1).ToString ();
		}
		else
		{
			sumCanvas.pixelOffset.y = 0f;
			NGUITools.SetActive(sumCanvas.gameObject, false);
			NGUITools.SetActive(roundPanel.gameObject, false);
			NGUITools.SetActive(pauseBtn.gameObject, true);
		}
	}

	/// <summary>
	/// Every path below must exist under this object, or FindChild returns null and the
	/// GetComponent call after it throws.
	/// </summary>
	void init()
	{
		TLLabel = transform.FindChild ("Anchor_TL/TLLabel").GetComponent<UILabel>();
		TRLabel = transform.FindChild ("Anchor_TR/TRLabel").GetComponent<UILabel>();
		targetLabel = transform.FindChild ("Anchor_TL_Tour/TLLabel").GetComponent<UILabel>();

		TL_2nd  = transform.FindChild ("Anchor_TL_Tour/TLSprite").GetComponent<UISprite>();
		
		TRSprite	= transform.FindChild ("Anchor_TR/TRSprite").GetComponent<UISprite>();
		
		pauseMenu = transform.FindChild ("PauseMenu").GetComponent<UIAnchor>();
		pauseBtn = transform.FindChild ("Anchor_TR/Pause").GetComponent<UIButton>();
		contiBtn = transform.FindChild ("PauseMenu/Continue").GetComponent<UIButton>();

		sumCanvas = transform.FindChild ("Summary").GetComponent<UIAnchor>();
		Username = transform.FindChild("Anchor_TL/User").GetComponent<UILabel>();
		OppName =  transform.FindChild("Anchor_TR/User").GetComponent<UILabel>();
		limit =  transform.FindChild("Anchor_Head/Label").GetComponent<UILabel>();
		LevelUp = transform.FindChild("LevelUp").GetComponent<UILabel>();

		retryStartY = pauseMenu.transform.FindChild("Retry").position.y;
		menuStartY = pauseMenu.transform.FindChild("Menu").position.y;

		score = sumCanvas.transform.FindChild ("Score").GetComponentInChildren<UILabel> ();
		hiscore = sumCanvas.transform.FindChild ("HIScore").GetComponentInChildren<UILabel> ();
		newRec = sumCanvas.transform.FindChild ("newRec").GetComponent<UISprite> ();
		banner = transform.FindChild ("Banner").GetComponent <UISprite> ();

		multiPanel = transform.FindChild("MultiSummary").GetComponent<UIPanel>();
		multiNames = new UILabel[2] { multiPanel.transform.FindChild("Left/Name").GetComponent<UILabel>() ,multiPanel.transform.FindChild("Right/Name").GetComponent<UILabel>()};
		multiLevels = new UILabel[2] {multiPanel.transform.FindChild("Left/Level").GetComponent<UILabel>(),multiPanel.transform.FindChild("Right/Level").GetComponent<UILabel>()};
		multiScores = new UILabel[2] { multiPanel.transform.FindChild("Left/Score").GetComponent<UILabel>(),multiPanel.transform.FindChild("Right/Score").GetComponent<UILabel>()};

		// This sprite sits on the same HIScore child whose child label is hiscore, so the round-up
		// and game-over summaries share one box and only swap the sprite name.
		roundSprite = sumCanvas.transform.FindChild ("HIScore").GetComponent<UISprite> ();

		roundPanel = transform.FindChild("RoundUp").GetComponent<UIWidget>();

		NGUITools.SetActive (multiPanel.gameObject, false);
		NGUITools.SetActive (pauseMenu.gameObject, false);
		NGUITools.SetActive (sumCanvas.gameObject, false);
		NGUITools.SetActive (roundPanel.gameObject, false);
		NGUITools.SetActive (LevelUp.gameObject, false);

		// The null check builds the list only once, even if init runs again.
		if (HeadHud == null)
		{
			HeadHud = new BetterList<UIWidget>();
			HeadHud.Add(transform.FindChild ("Anchor_TL").GetComponent<UIWidget>());
			HeadHud.Add(transform.FindChild ("Anchor_TR").GetComponent<UIWidget>());
			HeadHud.Add(transform.FindChild ("Anchor_TL_Tour").GetComponent<UIWidget>());
			HeadHud.Add(transform.FindChild ("Anchor_Head").GetComponent<UIWidget>());
		}
		// Showing the head HUD also hides the banner.
		showHeadHud(true);

		// updateShow, OnRound, OnSummary, OnRetry and nextLevel all read mn; Update skips
		// updateShow until mn and its currGm are set.
		mn = Camera.main.GetComponent<Main>();

		int currMode = GameManager.GetInstance().currMode;
		TL_2nd.gameObject.SetActive(currMode == GameStatic.MODE_TOUR);
		targetLabel.gameObject.SetActive(currMode == GameStatic.MODE_TOUR);

		setAd();		
	}
	

	void setAd()
	{
	}


	void showHeadHud(bool On)
	{
		foreach (UIWidget ui in HeadHud)
		{
			ui.gameObject.SetActive (On);
		}
		banner.gameObject.SetActive (!On);
	}

	public void playLevelUp()
	{
		if (!LevelUp) return;
		LevelUp.gameObject.SetActive (true);
		LevelUp.animation.Play ("lvup");
	}

	public void rgReset()
	{
		readyGo rg = gameObject.GetComponentInChildren<readyGo>();
		rg.reset ();
	}

	/// <summary>
	/// Both callers run only when currMode is the over or break-pass mode, so the banner is chosen
	/// from lastMode, the mode that was being played.
	/// </summary>
	void showBanner()
	{
		string spName = string.Empty;
		switch (GameManager.GetInstance().lastMode)
		{
		case GameStatic.MODE_TIMED:
			spName = "ba_timed";
			break;
		case GameStatic.MODE_TOUR:
			spName = "ba_tour";
			break;
		case GameStatic.MODE_WALL:
			spName = "ba_wall";
			break;
		case GameStatic.MODE_ONESHOT:
			spName = "ba_oneshot";
			break;
		}
		banner.gameObject.SetActive (true);
		banner.spriteName = spName + ".jpg";
	}

	public void onMore()
	{
		SDKCall.GetInstance ().onMoreGame ();
	}

	/// <summary>
	/// Reports the value that GameManager.HiScore returns for this score and mode, not the raw
	/// score. The leaderboard UI opens straight away and does not wait for the report callback.
	/// </summary>
	void postScore(string gameId)
	{
		int totalScore = mn.currGm.GetScore ();
		
		int lastScore = GameManager.HiScore (totalScore,GameManager.GetInstance ().lastMode);

		if(playController.Authenticated)
		{ 
			Social.ReportScore(lastScore, gameId, (bool success) =>
			{
				return;
			});
			showLeaderBoard();
			
		} 
	}
	
	void showLeaderBoard()
	{
		if(playController.Authenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}

	public void OnLeaderboard()
	{
		string[] boardId = new string[4] 
		{
			GameStatic.BOARD_TIMED
			,GameStatic.BOARD_WALL
			,GameStatic.BOARD_TOUR
			,GameStatic.BOARD_ONESHOT
		};


		// Shifts lastMode down by one. A lastMode of 1 picks boardId[0] and 4 picks boardId[3], so
		// lastMode must be between 1 and 4 here.
		const int PRE_MODE = -1;
		string currGame = boardId[GameManager.GetInstance().lastMode + PRE_MODE];

		// postScore checks Authenticated again, so it only posts if the player is already
		// authenticated when playActive returns.
		if (!playController.Authenticated)
		{
			playController.playActive();
		}

		postScore(currGame);
	}


	public void OnSummary ()
	{
		// newRec is hidden first, so it shows only when the code below finds a new record.
		newRec.gameObject.SetActive (false);

		if (GameManager.GetInstance ().currMode == GameStatic.MODE_BREAKPASS)
		{
			OnRound(true);
			roundSprite.spriteName = "next_level.jpg";
			return;
		}

		if (GameManager.GetInstance ().currMode != GameStatic.MODE_OVER) return;
		
		showPause (false,false);
		showHeadHud (false);
		
		showBanner ();
		
		// When a race has finished or been aborted, the single-player summary canvas stays hidden;
		// the "over" count below is still sent.
		if (RaceManager.Instance != null &&
		    (RaceManager.Instance.State == RaceManager.RaceState.Finished || RaceManager.Instance.State == RaceManager.RaceState.Aborted))
		{
		}
		else
		{
			NGUITools.SetActive (sumCanvas.gameObject, true);
			roundSprite.spriteName = "sum_hiscore.jpg";
			int val = mn.currGm.GetScore();
			score.text = val.ToString ();
			
			int hVal = GameManager.HiScore(val,GameManager.GetInstance().lastMode);
			
			// A record is flagged when HiScore hands back the score just reached and that score is
			// above zero. A score of 0 never shows the record sprite.
			if ( hVal == val && hVal > 0)
			{
				newRec.gameObject.SetActive(true);
				newRec.animation.Play();
			}
			
			hiscore.text = hVal.ToString ();
		}
		
		SDKCall.GetInstance().addCount( "over" );

	}

	
	/// <summary>
	/// pauseOn is the game state before the toggle. false shows the pause menu and hides the pause
	/// button; true hides the menu and shows the button again. Continue appears only while the menu
	/// shows and hasConti is set; OnSummary passes false, so the game-over menu offers retry and
	/// menu but no continue.
	/// </summary>
	void showPause (bool pauseOn, bool hasConti = true)
	{
		NGUITools.SetActive (contiBtn.gameObject, !pauseOn && hasConti);
		NGUITools.SetActive (pauseMenu.gameObject, !pauseOn);
		
		NGUITools.SetActive (pauseBtn.gameObject, pauseOn);
	}

	public void OnPause ()
	{
		// pauseOn is read before currMode changes, so it is true when this call resumes the game.
		bool pauseOn = (GameManager.GetInstance ().currMode == GameManager.PAUSE);
		if (!pauseOn)
		{
			GameManager.GetInstance ().lastMode = GameManager.GetInstance ().currMode;
			GameManager.GetInstance ().currMode = GameManager.PAUSE;
		}
		else
		{
			GameManager.GetInstance ().currMode = GameManager.GetInstance ().lastMode;
		}
		
		showPause (pauseOn);
		
		if (!pauseOn){
			SDKCall.GetInstance().addCount( "pause" );
		}
		else
		{
			SDKCall.GetInstance().resumePause();
		}
	}

	/// <summary>
	/// Continue reuses the toggle. This works because currMode is PAUSE whenever the pause menu
	/// with Continue is showing.
	/// </summary>
	public void OnContinue ()
	{
		OnPause ();
	}

	public void OnRetry ()
	{
		// Retry from game over restores the mode that was played and closes the summary.
		if (GameManager.GetInstance ().currMode == GameStatic.MODE_OVER)
		{
			
			GameManager.GetInstance ().currMode = GameManager.GetInstance ().lastMode;
			NGUITools.SetActive (sumCanvas.gameObject, false);
		}
		if (RuntimePlatform.Android == Application.platform)
		{
			SDKCall.GetInstance().resumePause();
		}


		// Hides the menu and shows the pause button again.
		showPause (true);


		// This second restore covers retry from the pause menu; after the block above, currMode
		// can no longer be the over mode.
		if (GameManager.GetInstance ().currMode == GameManager.PAUSE)
		{
			GameManager.GetInstance ().currMode = GameManager.GetInstance ().lastMode;
		}
		
		mn.currGm.reset ();
		mn.reset ();
    	mn.initCamera();
		
		showHeadHud (true);
	}

	/// <summary>
	/// Saves the current mode, switches to the UI mode and loads the intro scene. timeScale is set
	/// back to 1 so the loaded scene runs at normal speed.
	/// </summary>
	public void OnMenu ()
	{
		GameManager.GetInstance ().lastMode = GameManager.GetInstance ().currMode;
		GameManager.GetInstance ().currMode = GameManager.UI;

		Global.GetInstance ().loadName = GameStatic.INTRO_UI;
		Application.LoadLevel (Global.GetInstance ().loadName);

		SDKCall.GetInstance().resumePause();
		Time.timeScale = 1f;
	}


	/// <summary>
	/// Moves on to the next tour level. OnRound(false) then hides the round-up and shows the pause
	/// button.
	/// </summary>
	public void nextLevel()
	{
		GameManager.GetInstance ().currMode = GameStatic.MODE_TOUR;
		mn.currGm.reset ();
		mn.reset ();

		OnRound (false);
	}



	/// <summary>
	/// updateShow calls this with false every frame, so both name labels stay hidden. With true,
	/// each label falls back to empty text when no name is available.
	/// </summary>
	void showNames(bool On)
	{
		NGUITools.SetActive(Username.gameObject,On);
		NGUITools.SetActive(OppName.gameObject,On);
		
		if (On)
		{
			if (playController.Uname != string.Empty)
			{
				Username.text = playController.Uname;
			}
			else
			{
				Username.text = string.Empty;
			}
			
			if (InvitationManager.Instance != null && InvitationManager.Instance.Invitation.Inviter.DisplayName != string.Empty)
			{
				OppName.text = InvitationManager.Instance.Invitation.Inviter.DisplayName;			
			}
			else
			{
				OppName.text = string.Empty;
			}
		}
	}
	
	public void updateShow() 
	{
		TLLabel.text = mn.currGm.GetScore().ToString();

		int currMode = GameManager.GetInstance().currMode;
		// Timed and tour modes show the seconds left, coloured by warningEff; wall and one-shot
		// modes show the balls left. In other modes the label keeps its last text.
		if (currMode == GameStatic.MODE_TIMED || currMode == GameStatic.MODE_TOUR)
		{
			limit.text = mn.currGm.GetTimeLeft().ToString();
			warningEff(limit);
		}
		else if (currMode == GameStatic.MODE_WALL || currMode == GameStatic.MODE_ONESHOT)
		{
			limit.text = mn.currGm.GetBallLeft().ToString();
		}


		showNames (false);


		
		targetLabel.text = LevelController.getTourTarget(mn.currGm.GetCurrLevel()).ToString();
		
		
		TRLabel.text = mn.currGm.GetCurrLevel().ToString();

		// Modes numbered above 4 hide the pause button.
		if (GameManager.GetInstance().currMode > 4)
		{
			NGUITools.SetActive (pauseBtn.gameObject, false);
		}
		else
		{
			NGUITools.SetActive (pauseBtn.gameObject, true);
		}		
	}

	void warningEff(UILabel label)
	{
		// This parses the text updateShow just wrote from GetTimeLeft. For example, 5 turns the
		// label yellow, 3 or less turns it red, and 9 or more turns it white.
		int time = int.Parse(label.text);
		if (time <= 3)
		{
			label.gameObject.GetComponent<UIWidget>().color = Color.red;
		}
		else if (time <= 8)
		{
			label.gameObject.GetComponent<UIWidget>().color = Color.yellow;
		}
		else
		{
			label.gameObject.GetComponent<UIWidget>().color = Color.white;
		}
	}

	void Update () {

		if (mn != null && mn.currGm != null) updateShow ();
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			int currMode = GameManager.GetInstance ().currMode;
			// Escape does nothing on the game-over and round-up screens; anywhere else it toggles
			// pause like the pause button.
			if ((currMode == GameStatic.MODE_OVER) || (currMode == GameStatic.MODE_BREAKPASS)) return;
			OnPause();
		}
	}

}
