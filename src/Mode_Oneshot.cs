/*
 * Runs the single-ball game mode. gameInit does the same pad setup as the arcade mode, caches Main
 * and the wall, and hides the target board, pad group and time bonus before reset gives one ball
 * at level 1 and clears Main's total score. Each newShot shows and resets the moving target board
 * and rolls getMultiRate to decide whether the pad group appears and which pad shows. A miss
 * spends the only ball, so Main.reset then ends the game.
 */
using UnityEngine;

public class Mode_Oneshot : GameModeBasic,IGameMode {
	private GameObject hitBlock;
	private GameObject[] bonusList;
	
	private Main mn;
	private wallPlayer wp;

	// Use this for initialization
	void Start () {
		gameInit();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void reset() {
		// One ball per game: the first miss leaves none.
		ballLeft = 1;
		
		score = 0;
		currLevel = 1;
		// mn is looked up in gameInit before reset runs, since reset writes to it.
		mn.totalScore = 0;
	}
	
	private void multiPadSetActive (int padIdx, bool active) {
		multipadMover mm = bonusList[0].GetComponent<multipadMover>();
		
		mm.Pads[0].SetActive(false);
		mm.Pads[1].SetActive(false);
		
		mm.gameObject.SetActive(active);
		
		if (!active)
			return;
		
		mm.Pads[padIdx].SetActive(true);
	}
	
	
	/// <summary>
	/// Returns {show, padIndex} from one roll in [0, 100]; with chances of 30 and 10, a roll of 95
	/// gives {1,1}, 80 gives {1,0} and 50 gives {0,0}.
	/// </summary>
	private int[] getMultiRate() {
		int[] rate = new int[2];
		
		float rNum = Random.value*100;
		
		if (rNum >= (100-GameStatic.MULTIPLE_CHANCE[0])) {
			rate[0] = 1;
			
			if (rNum > (100-GameStatic.MULTIPLE_CHANCE[1])) {
				rate[1] = 1;
			}
			else
				rate[1] = 0;
		}
		else {
			rate[0] = 0;
			rate[1] = 0;
		}
		
		return rate;
	}
	
	public void onGoal(int value) {
		score += value;
	}
	
	public void onMiss() {
		ballLeft--;
	}
	
	private void showMultiPad(int[] data) {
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
			
			// data[1] indexes the pad array directly, so it must be 0 or 1.
			mm.Pads[data[1]].SetActive(true);
		} 
		
	}
	
	public void gameInit() {
		GameObject targetBoard = GameObject.Find("TargetBoard");
		targetBoard.SetActive(false);
		
		GameObject multiPads = GameObject.Find("multiplys");
		
		foreach(Transform t in multiPads.GetComponentsInChildren<Transform>()) {
			if (t.gameObject == multiPads)
				continue;
			
			if (t.gameObject.name == "Label")
				continue;
			
			t.gameObject.AddComponent("multiplePad");
			
			t.gameObject.GetComponent<multiplePad>().area = GameObject.Find("goalDoor").transform.Find("Box02").gameObject;
			t.gameObject.GetComponent<multiplePad>().init();
		}
		
		multiPads.SetActive(false);
		mn = Camera.main.GetComponent<Main>();
		wp = GameObject.Find("wall").GetComponent<wallPlayer>();
		
		GameObject tBonus = GameObject.Find("TimeBonus");
		tBonus.SetActive(false);
		
		hitBlock = GameObject.Find("ArcadeHittest");
		// Index 0 is the target board and index 1 the pad group; newShot and showMultiPad rely on
		// this order.
		bonusList = new GameObject[]{targetBoard, multiPads, wp.gameObject};
		reset();
	}
	
	public void newShot() {
		bonusList[0].SetActive(true);
		
		int[] data = getMultiRate();
		showMultiPad(data);
		
		// The TargetMover is reset after the board is activated.
		bonusList[0].GetComponent<TargetMover>().reset();
	}
	
	
	public void gameEnd() {
		// The mode is recorded in lastMode before currMode becomes MODE_OVER.
		GameManager.GetInstance().lastMode = GameManager.GetInstance().currMode;
		GameManager.GetInstance().currMode = GameStatic.MODE_OVER;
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
