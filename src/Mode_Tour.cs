/*
 * Runs tour mode, a chain of timed rounds where each round must reach a score target that depends
 * on the level. gameInit finds the target board, multiplier pads, time bonus and hit block, keeps
 * the first three in bonusList and calls reset. When a round ends, gameEnd checks the score
 * against LevelController.getTourTarget(currLevel) and moves to the break or game-over screen.
 * reset then either advances the level with the score kept or restarts from level 1. Shots are
 * dealt by newShot, which rolls a multiplier pad or a time bonus.
 */
using UnityEngine;

public class Mode_Tour : GameModeBasic, IGameMode
{
	private Main mn;
	private GameObject hitBlock;
	private GameObject [] bonusList;
	private bool isCounting;
	private wallPlayer wp;
	// Use this for initialization
	void Start () {
		gameInit();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void onGoal(int value) {
		score += value;
	}
	public void onMiss() {
	}
	void setTimeCount() {
		// Cancelling first keeps a single repeating timeCount; every InvokeRepeating call adds its
		// own schedule.
		this.CancelInvoke("timeCount");
		currTimeLeft = GameStatic.TOUR_ROUND_MAX;
		isCounting = true;
		this.InvokeRepeating("timeCount",1.0f,1.0f);
	}
	public void reset() {
		// On a pass, score is kept and only the level rises, so later targets are checked against
		// the running total.
		if (checkRoundPass()) {
			currLevel++;
			setTimeCount();
			newShot();
		}
		else {
			setTimeCount();
			score = 0;
			newShot();
			currLevel = 1;
			// A failed tour also clears the SDK pass counter that levelPassed adds to.
			SDKCall.GetInstance().passCount = 0;
		}
		
	}
	public void gameInit() {
		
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
		// newShot and its helpers read index 0 as the target board, 1 as the multiplier pads and 2
		// as the time bonus.
		bonusList = new GameObject[] {t,mp,tp};
		
		reset();
	}
	/// <summary>
	/// A round passes when score is at least the target for the current level, so a score equal to
	/// the target passes.
	/// </summary>
	bool checkRoundPass() {
		if (score >= LevelController.getTourTarget(currLevel)) {
			print ("level passed");
			return true;
		}
		else {
			print ("level failed");
			return false;
		}
	}
	/// <summary>
	/// The pass count only goes to the SDK on Android, where it can lead to an ad page.
	/// </summary>
	void levelPassed() {
		GameManager.GetInstance().lastMode = GameManager.GetInstance().currMode;
		GameManager.GetInstance().currMode = GameStatic.MODE_BREAKPASS;
		if (Application.platform==RuntimePlatform.Android){
			SDKCall.GetInstance().addCount("pass");
		}

	}
	
	/// <summary>
	/// Ticks each second once the camera is done, counting is on and Main allows the start. At zero
	/// it clamps the time and calls Main.reset.
	/// </summary>
	void timeCount() {
		if (!mn.camDone ) return;
		if (!isCounting) return;
		if (!mn.canStart) return;
		if (currTimeLeft <= 0 ) {
			currTimeLeft = 0;
			mn.reset();
			return;
		}
		currTimeLeft--;
	}
	
	public void gameEnd() {
		this.CancelInvoke("timeCount");
		isCounting =false;
		// The pass check runs before reset so the same score and level decide both the screen
		// shown here and the next reset.
		if (checkRoundPass()) {
			levelPassed();
		}
		else {
			GameManager.GetInstance().lastMode = GameManager.GetInstance().currMode;
			GameManager.GetInstance().currMode = GameStatic.MODE_OVER;
		}
	}
	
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
	void showTimeBonus () {
		if (Random.value <= GameStatic.TIME_BONUS_CHANCE) {
			bonusList[2].SetActive(true);
			bonusList[2].GetComponent<multipadMover>().reset(true);
		}
		else {
			bonusList[2].SetActive(false);
		}
	}
	public void newShot() {
		//reset target
		//show rate
		bonusList[0].SetActive(true);
		bonusList[0].GetComponent<TargetMover>().reset();
		int [] rateMap = getMultiRate();
		showMultiPad(rateMap);
		// A time bonus is rolled only when no multiplier was chosen, so a shot never offers both.
		if (rateMap[0] == 0) {
			showTimeBonus();
		}
		else {
			bonusList[2].SetActive(false);
		}
	}
	
	/// <summary>
	/// r lies in [0, 100]. With MULTIPLE_CHANCE {30, 10}, r = 95 returns {1,1}, r = 80 returns
	/// {1,0} and r = 50 returns {0,0}.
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
	
	//IGameMode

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
