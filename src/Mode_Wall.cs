/*
 * Runs the wall mode, which is limited by balls rather than time. onMiss takes away a ball, and
 * reset restores GameStatic.BALL_MAX and clears the score, level and Main's total score. gameInit
 * prepares the multiplier pads, finds the wall player and stores the pads and wall in bonusList.
 * newShot rolls which of the two multiplier pads, if any, shows for the next shot.
 */
using UnityEngine;

public class Mode_Wall : GameModeBasic , IGameMode
{
	private GameObject hitBlock;
	private GameObject [] bonusList;
	private Main mn;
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
		// Only misses use up balls; goals leave ballLeft unchanged.
		ballLeft--;
	}
	public void reset() {
		ballLeft = GameStatic.BALL_MAX;
		score = 0;
		currLevel = 1;
		// Main's running total is cleared too, so a new game starts from zero there as well.
		mn.totalScore = 0;
	}
	/// <summary>
	/// Both pads are hidden first so at most padIndex is visible; when active is false the
	/// container is hidden and padIndex is ignored.
	/// </summary>
	void multiPadSetActive(int padIdx, bool active) {
		multipadMover mm = bonusList[0].GetComponent<multipadMover>();
		
		mm.Pads[0].SetActive(false);
		mm.Pads[1].SetActive(false);
		mm.gameObject.SetActive(active);
		if (!active) return;
		mm.Pads[padIdx].SetActive(true);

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
		mp.SetActive(false);
		mn = Camera.main.GetComponent<Main>();
		wp = GameObject.Find("wall").GetComponent<wallPlayer>();
		GameObject tp = GameObject.Find("TimeBonus");
		tp.SetActive(false);
		// Unlike the timed modes, the hit block is found but left active.
		hitBlock = GameObject.Find("ArcadeHittest");
		// Here index 0 is the multiplier pads and index 1 is the wall, which differs from the
		// other modes' layout.
		bonusList = new GameObject[] {mp,wp.gameObject};
		reset();
	}
	public void gameEnd() {
		GameManager.GetInstance().lastMode = GameManager.GetInstance().currMode;
		GameManager.GetInstance().currMode = GameStatic.MODE_OVER;
	}
	/// <summary>
	/// The higher band is checked first, so with MULTIPLE_CHANCE {30, 10}, r = 95 returns 1, r = 75
	/// returns 0 and r = 40 returns -1.
	/// </summary>
	int getMultiRate() {
		int res = 0; //not appears
		float r = Random.value*100;
		if (r >= 100-GameStatic.MULTIPLE_CHANCE[1]) { //3 rate
			res = 1;
		}
		else if (r >= 100-GameStatic.MULTIPLE_CHANCE[0]) { //2 rate
			res = 0;
		}
		else {
			res = -1;
		}
		return res;
	}
	/// <summary>
	/// Maps the roll to the pads: 0 shows pad 0, 1 shows pad 1 and -1 hides the container.
	/// </summary>
	public void newShot() {
		int r = getMultiRate();
		switch (r) {
		case 0:
			multiPadSetActive(0,true);
			break;
		case 1:
			multiPadSetActive(1,true);
			break;
		case -1:
			multiPadSetActive(0,false);
			break;
		}
	}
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
