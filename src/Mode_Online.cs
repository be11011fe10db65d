/*
 * Runs the online race mode: Start calls gameInit, which looks up the target board, multiplier
 * pads, time bonus pad and hit block by name, stores the first three in bonusList, registers a
 * RaceManager listener and calls reset. reset restarts the one-second countdown, clears both
 * players' scores, levels and finished flags, and deals the first shot through newShot. onGoal and
 * gameEnd change local state and then raise SyncMessanger with this component's game object.
 * gameEnd switches GameManager to game over only when the opponent has also finished, and to
 * waiting otherwise.
 */
using UnityEngine;

public class Mode_Online : GameModeBasic , IGameMode
{
	private GameObject hitBlock;
	private bool isCounting;
	private wallPlayer wp;
    /// <summary>
    /// Set by gameEnd and cleared by reset; gameEnd checks it so its work runs once per game, and
    /// GetIsFinished exposes it.
    /// </summary>
    private bool mIsFinished = false;
	public delegate void EventHandler(GameObject e);
	private Main mn;
	private GameObject [] bonusList;
    private bool isFinished = false;
	private int oppScore;
	private bool isOppFinished;
	private float bonusAppears = 0.1f;
	private int [] bonusMultipleTypes = new int[3] { 3,5,10};
	private float [] bonusMultipleOdds = new float[3] {0.6f,0.3f,0.1f};
	private int oppLevel = 1;
	// Use this for initialization
	void Start () {
		gameInit();
	}
	
	// Update is called once per frame
	void Update () {
		// With no RaceManager there is nothing to poll, so the frame is skipped after logging.
		if (RaceManager.Instance == null) {
			print("no racemanager instance");
			return;
		}
		// Every race state has a case, but none of them acts yet.
		switch ( RaceManager.Instance.State ) {
		case RaceManager.RaceState.SettingUp:
			break;
		case RaceManager.RaceState.SetupFailed:
			break;
		case RaceManager.RaceState.Aborted:
			break;
		case RaceManager.RaceState.Finished:
			break;
		case RaceManager.RaceState.Playing:
			break;

		case RaceManager.RaceState.Waiting:
			break;
			}
	}
	/// <summary>
	/// Raised after onGoal adds to the score and after gameEnd sets the finished flag, always with
	/// this component's game object.
	/// </summary>
	public event EventHandler SyncMessanger;
	public void onGoal(int value) {
		score += value;
		SyncMessanger(gameObject);
	}
    public bool GetIsFinished
    {
        get
        {
            return mIsFinished;
        }
        set
        {
            mIsFinished = value;
        }
    }
	/// <summary>
	/// The opponent's finished flag; gameEnd reads it to choose between game over and waiting.
	/// </summary>
	public bool GetOppIsFinished
	{
		get
		{
			return isOppFinished;
		}
		set
		{
			isOppFinished = value;
		}
	}
	public void onMiss() {
	}
	/// <summary>
	/// Opponent score, level and finished flag are zeroed here too, so a new race starts with no
	/// result from the previous opponent.
	/// </summary>
	public void reset() {
		setTimeCount();
		score = 0;
		newShot();
		currLevel = 1;
		mIsFinished = false;
		oppScore = 0;
		oppLevel = 1;
		isOppFinished = false;
	}
	public void gameInit() {
		
		// GameObject.Find only returns active objects, so each object is looked up before it is
		// deactivated; a second gameInit in the same scene would not find them again.
		GameObject t = GameObject.Find("TargetBoard");
		t.SetActive(false);
		GameObject mp = GameObject.Find("multiplys");
		//insert script into the pads
		foreach (Transform child in mp.GetComponentsInChildren<Transform>()) {
			if (child.gameObject == mp ) continue;
			if (child.gameObject.name == "Label") continue;
			child.gameObject.AddComponent("multiplePad");
			child.gameObject.GetComponent<multiplePad>().area = GameObject.Find("goalDoor").transform.Find("Box02").gameObject;
			child.gameObject.GetComponent<multiplePad>().init();
		}
		GameObject tp = GameObject.Find("TimeBonus");
		tp.SetActive(false);
		mn = Camera.main.GetComponent<Main>();
		mp.SetActive(false);
		foreach (Transform child in mp.GetComponentsInChildren<Transform>()) {
			child.gameObject.SetActive(false);
		}
		hitBlock = GameObject.Find("ArcadeHittest");
		hitBlock.SetActive(false);
		// The order is relied on: newShot and its helpers read index 0 as the target board, 1 as
		// the multiplier pads and 2 as the time bonus.
		bonusList = new GameObject[] {t,mp,tp};
		
		RaceManager.Instance.setEventListener();
		reset();
	}
	/// <summary>
	/// Called once a second by InvokeRepeating. It does nothing while the camera is not done or
	/// counting is off, and at zero it clamps the time and calls Main.reset instead of going
	/// negative.
	/// </summary>
	void timeCount() {
		if (!mn.camDone ) return;
		if (!isCounting) return;
		if (currTimeLeft <= 0 ) {
			currTimeLeft = 0;
			mn.reset();
			return;
		}
		currTimeLeft--;
	}
	void setTimeCount() {
		currTimeLeft = GameStatic.TIME_MAX;
		isCounting = true;
		InvokeRepeating("timeCount",1.0f,1.0f);
	}
	public void gameEnd() {
        // The guard turns repeat calls into no-ops, so SyncMessanger and the mode switch happen
        // once until reset clears the flag.
        if (mIsFinished) return;
		isCounting =false;
		CancelInvoke("timeCount");

        mIsFinished = true;
		SyncMessanger(gameObject);
        GameManager.GetInstance().lastMode = GameManager.GetInstance().currMode;
		// If the opponent finished first, both results are in and the game is over; otherwise this
		// player waits.
		if (isOppFinished)
		{
			GameManager.GetInstance().currMode = GameStatic.MODE_OVER;
		}
		else
			GameManager.GetInstance().currMode = GameManager.WAITING;
	}
	/// <summary>
	/// Rolls r in [0, 100] and returns {shown, padIndex}. shown is 1 when r falls in the top
	/// MULTIPLE_CHANCE[0] percent, and pad 1 is picked when r falls in the top MULTIPLE_CHANCE[1]
	/// percent. With chances of 30 and 10, r = 95 gives {1,1}, r = 80 gives {1,0} and r = 50 gives
	/// {0,0}.
	/// </summary>
	int[] getMultiRate() {
		int [] rateMap = new int[2];
		float r = Random.value*100;
		if (r >= 100-GameStatic.MULTIPLE_CHANCE[0]) {
			rateMap[0] = 1;
			if (r > 100-GameStatic.MULTIPLE_CHANCE[1]) {
				rateMap[1] = 1;
			}
			else {
				rateMap[1] = 0;
			}
		}
		else {
			rateMap[0] = 0;
			rateMap[1] = 0;
		}
		
		return rateMap;
	}
	public void newShot() {
		//reset target
		//show rate
		bonusList[0].SetActive(true);
		int [] rateMap = getMultiRate();
		showMultiPad(rateMap);
		bonusList[0].GetComponent<TargetMover>().reset();
		// A time bonus is rolled only when no multiplier appeared, so one shot never shows both.
		if (rateMap[0] == 0) {
			showTimeBonus();
		}
		else {
			bonusList[2].SetActive(false);
		}
	}
	void showTimeBonus () {
		if (Random.value <= GameStatic.TIME_BONUS_CHANCE) {
			bonusList[2].SetActive(true);
			bonusList[2].GetComponent<multipadMover>().reset(true);
		}
		else {
			bonusList[2].SetActive(false);
		}
	}
	/// <summary>
	/// Both pads are hidden first, so only the pad at data[1] is visible once the container is
	/// shown.
	/// </summary>
	void showMultiPad (int [] data) {
		multipadMover mm = bonusList[1].GetComponent<multipadMover>();
		if (data[0] == 0) {
			mm.Pads[0].SetActive(false);
			mm.Pads[1].SetActive(false);
			mm.gameObject.SetActive(false);
		}
		else {
			mm.Pads[0].SetActive(false);
			mm.Pads[1].SetActive(false);
			mm.gameObject.SetActive(true);
			mm.Pads[data[1]].SetActive(true);
		}
	}
	//multiple pad
	void multiPadSetActive(GameObject pads, bool active) {
		multipadMover mm = pads.GetComponent<multipadMover>();
		mm.Pads[0].SetActive(false);
		mm.Pads[1].SetActive(false);
		mm.gameObject.SetActive(active);
		if (!active) return;
		int u = Random.Range(0,2);
		mm.Pads[u].SetActive(true);
	}
	
	/// <summary>
	/// Each explicit IGameMode member forwards to the GameModeBasic method of the same name.
	/// </summary>
	int IGameMode.GetScore() {
		return GetScore();
	}
	
	int IGameMode.GetBallLeft() {
		return GetBallLeft();
	}
	
	int IGameMode.GetTimeLeft() {
		return GetTimeLeft();
	}
	
	int IGameMode.GetCurrLevel() {
		return GetCurrLevel();
	}
	
	void IGameMode.SetTimeLeft(int value) {
		SetTimeLeft(value);
	}

	void IGameMode.AddLevel(int value) {
		AddLevel(value);
	}
}
