/*
 * Runs the arcade game mode. On start it hides the target board and time bonus, turns each
 * descendant of "multiplys" except the group itself and any "Label" into a multiplePad tied to
 * goalDoor's Box02 and hides the group, then resets to BALL_MAX balls at level 1. For each new
 * shot it hides the target board and, in about one shot in three, shows the pad group with one of
 * its two pads. A miss spends a ball and a goal adds its value; the interface members forward to
 * the inherited GameModeBasic ones.
 */
using UnityEngine;

public class Mode_Aracde : GameModeBasic,IGameMode {
	public int baseScore = 10;
	public int[] baseBonus = new int[]{3,6,9};
	
	private GameObject hitBlock;
	private int hiScore;
	private GameObject[] bonusList;
	private float bonusAppears = 0.1f;
	
	private int[] bonusMultipleTypes = new int[]{3, 5, 10};
	private float[] bonusMultipleOdds = new float[]{0.6f, 0.3f, 0.1f};
	// Use this for initialization
	void Start () {
		loadHistory();
		gameInit();
	}
	
	public void newShot() {
		// bonusType is 0, 1 or 2; only 2 shows the pad group.
		int bonusType = Random.Range(0,3);
		int isMultiBloc = Random.Range(0,1);
		
		print ("bonusType: "+bonusType);
		switch(bonusType) {
			case 0: 
				bonusList[0].SetActive(false);
				multiPadSetActive(bonusList[1], false);
			break;
			case 1:
				bonusList[0].SetActive(false);
				multiPadSetActive(bonusList[1], false);
			break;
			case 2:
				bonusList[0].SetActive(false);
				multiPadSetActive(bonusList[1], true);
			break;
		}
	}

	private void multiPadSetActive (GameObject pads,bool active) {
		multipadMover mm = pads.GetComponent<multipadMover>();
		
		// Both pads are hidden first so that at most one shows, picked as index 0 or 1 below.
		mm.Pads[0].SetActive(false);
		mm.Pads[1].SetActive(false);
		
		mm.gameObject.SetActive(active);
		
		if (!active)
			return;
		
		int idx = Random.Range(0, 2);
		
		mm.Pads[idx].SetActive(true);
	}
	
	private void loadHistory() {
	}
	
	public void gameEnd() {
		// The finished mode goes into lastMode before currMode becomes MODE_OVER, which
		// Main.Update leaves idle.
		GameManager.GetInstance().lastMode = GameManager.GetInstance().currMode;
		GameManager.GetInstance().currMode = GameStatic.MODE_OVER;
	}
	
	public void reset() {
		ballLeft = GameStatic.BALL_MAX;
		score = 0;
		currLevel = 1;
	}
	
	public void onMiss() {
		ballLeft--;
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
			
			// The component is added by name and fetched by type, so the class named multiplePad
			// must exist.
			t.gameObject.AddComponent("multiplePad");
			
			t.gameObject.GetComponent<multiplePad>().area = GameObject.Find("goalDoor").transform.Find("Box02").gameObject;
			t.gameObject.GetComponent<multiplePad>().init();
		}
		
		multiPads.SetActive(false);
		
		GameObject tBonus = GameObject.Find("TimeBonus");
		tBonus.SetActive(false);
		
		hitBlock = GameObject.Find("ArcadeHittest");
		// newShot relies on this order: the target board at 0, the pad group at 1.
		bonusList = new GameObject[]{targetBoard, multiPads};
		reset();
	}
	
	public void onGoal(int value) {
		score += value;
	}
	
	/// <summary>
	/// Explicit interface members that forward to the inherited GameModeBasic methods.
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
