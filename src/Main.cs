/*
 * Runs the shot cycle of a match. Start resolves the scene objects, adds the mode component picked
 * from GameManager's current mode to the main camera, and starts a camera fly-in. Update first
 * finishes the fly-in, then waits for the ready countdown, then, after a kick, scores a goal when
 * triggered is set or a miss when any rule sets blockTriggered. Once a result is shown, roundOver
 * stops further checks and reset is scheduled after NEW_ROUND_DELAY, or sooner on a tap once the
 * keeper's animation stops. reset either ends the game from the mode's ball or time count or puts
 * ball, camera and every helper back for the next shot.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	public float randomBallResetX = 12f;
	public float randomBallResetZ = 4f;
	private float camSpeed = 0.2f;
	public int shot; 
	public int goal;
	public GameObject goalDoor;
	public bool camDone;
	
	private Vector3 camInitPos;
	private float camJourney;
    private float camStartTime;
	public float camOffset;

	public bool kicked = false;
	public GameObject ball;
	private TrailRenderer tr;
	private bool collisionChecked = false;
	/// <summary>
	/// Update treats triggered as a goal and blockTriggered as a miss; reset clears both.
	/// </summary>
	public bool triggered = false;
	public bool blockTriggered = false;
	/// <summary>
	/// Per-shot scoring inputs, restored to 10 and 1 by reset; a goal is worth basePt*multiple,
	/// further multiplied by the level when basePt exceeds 10 outside tour mode.
	/// </summary>
	public int basePt = 10;
	public int multiple = 1;
	public int totalScore = 0;
	public bool canStart = false;
	
	private Vector3 beginPos;
	
	/// <summary>
	/// Camera-minus-ball offsets taken from the starting layout in init; reset reuses them to place
	/// the camera behind the ball at its new spot.
	/// </summary>
	private float camRelatedZ;
	private float camRelatedY;
	private Clickmove cm;
	private goalShoot gs;
	private crossGenerator cg;
	private goalKeeper gk;
	private wallPlayer wp;
	private HUDController hud;
	
	private InitScoreHitCheck scoreHit;
	private multipadMover mMover;
	private multipadMover tMover;
	public SoundManager sm;
	private ScoreBoard board;
	
	public bool roundOver = false;
	public int bonusPt = 0;
	public int bonusTime = 0;
	public Transform forCalc;

	//hint
	private GameObject guide;
	private bool guideViewed;
	
	
	public IGameMode currGm;
	// Use this for initialization
	void Start () {
		// init has to run first: initCamera's showKeeper uses gk, and reset relies on the
		// references init caches.
		init();
		setMode();
		initCamera();
		initAd();
		
	}
	
	void initAd() {
		if (Application.platform == RuntimePlatform.Android) {
			SDKCall.GetInstance().showBanner();
		}
	}
	
	void setMode() {
		print("setMode "+GameManager.GetInstance().currMode);
		// The mode component goes on the main camera; MODE_ONESHOT becomes the online mode while
		// RaceManager.Instance exists, and any unmatched mode falls back to the arcade one.
		switch(GameManager.GetInstance().currMode) { 
		case GameStatic.MODE_TOUR:
		currGm = Camera.main.gameObject.AddComponent("Mode_Tour") as Mode_Tour;
			break;
			
		case GameStatic.MODE_TIMED:
				currGm = Camera.main.gameObject.AddComponent("Mode_Timed") as Mode_Timed;
		break;
		case GameStatic.MODE_WALL:
				currGm = Camera.main.gameObject.AddComponent("Mode_Wall") as Mode_Wall;
		break;
		case GameStatic.MODE_ONESHOT:
				// While a race is on, the one-shot game is the online one.
				if (RaceManager.Instance != null)
					currGm = Camera.main.gameObject.AddComponent("Mode_Online") as Mode_Online;
				else
				currGm = Camera.main.gameObject.AddComponent("Mode_Oneshot") as Mode_Oneshot;
		break;
		default:
			currGm = Camera.main.gameObject.AddComponent("Mode_Aracde") as Mode_Aracde;
		break;
		}
	}
	
	
	
	public void initCamera() {
		// Update sets timeScale to 0 while paused, so it is restored before the fly-in starts.
		Time.timeScale = 1;
		GameObject obj = GameObject.Find("startCam");
		GameObject endObj = GameObject.Find("camEndPos");
		
		// The fly-in target takes camEndPos's x and y but keeps the camera's own z.
		Vector3 ePos = new Vector3(endObj.transform.position.x, endObj.transform.position.y,Camera.main.transform.position.z);
		
		camInitPos = ePos;
		
		Camera.main.gameObject.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y,Camera.main.transform.position.z);
		
		// The journey length uses the full positions of both markers, z included, even though the
		// camera keeps its own z.
		camJourney = Vector3.Distance(endObj.transform.position, obj.transform.position);
		camStartTime = Time.time;
		print ("init cam: " + camJourney+","+camStartTime);
		
		
		camDone = false;
		canStart = false;
		showKeeper();
		Invoke("showCrowd", 0.5f);
	}
	
	private void showCrowd() {
		sm.PlaySfx("crowd_normal");
	}
	
	private void showKeeper() {
		gk.animation.Play("walkinNew");
	}
	
	private void init() {
		shot = 0;
		goal = 0;
		
		beginPos = ball.transform.position;
		
		camRelatedZ = Camera.main.transform.position.z - beginPos.z;
		camRelatedY = Camera.main.transform.position.y - beginPos.y;
		
		tr = ball.renderer as TrailRenderer;
		cm = Camera.main.GetComponent("Clickmove") as Clickmove;
		
		
		cg = goalDoor.GetComponentInChildren<crossGenerator>();
		gs = goalDoor.GetComponentInChildren<goalShoot>();
		gk = GameObject.Find("keeper").GetComponent<goalKeeper>();
		scoreHit = GameObject.Find("ArcadeHittest").GetComponent<InitScoreHitCheck>();
		wp = GameObject.Find("wall").GetComponent<wallPlayer>();
		hud = GameObject.Find("HUDRoot/HUD").GetComponent<HUDController>();
		board = GameObject.Find("ScoreBoard").GetComponentInChildren<ScoreBoard>();
		mMover = GameObject.Find("multiplys").GetComponent<multipadMover>();
		tMover = GameObject.Find("TimeBonus").GetComponent<multipadMover>();
		
		guide = GameObject.Find("HUDRoot/PlayGuide").gameObject;
		NGUITools.SetActive(guide , false);
		sm = GameObject.Find("sfxManager").GetComponent<SoundManager>();
		
		guideViewed = guide.GetComponent<PlayGuide>().GuideChecked();
	}
	
	public bool CollisionChecked {
		get
		{
			return collisionChecked;
		}
		set 
		{
			collisionChecked = value;
		}
	}
	
	public void showScore(string str) {
		// Unity's object-to-bool conversion makes this true when the board is missing or
		// destroyed.
		if (board == false)
			return;
		
		board.showScore(str);
	}
	
	/// <summary>
	/// dist is the level distance from ball to goal, a its z part, so b = acos(a/dist) is the
	/// ball's angle off the goal's z axis; e.g. a 3 by 4 split gives tan b = 0.75, so a camRelatedZ
	/// of 8 gives 6, negated to -6 when the ball is at positive x.
	/// </summary>
	public float getCamOffset() {
		Camera cam = Camera.main;
		
		float dist = Vector3.Distance(ball.transform.position, new Vector3(goalDoor.transform.position.x,ball.transform.position.y ,goalDoor.transform.position.z));
		float a = Mathf.Abs(ball.transform.position.z - goalDoor.transform.position.z);
		
		float camDist = Vector3.Distance(ball.transform.position, new Vector3(cam.transform.position.x,ball.transform.position.y ,cam.transform.position.z));
	
		float b = Mathf.Acos(a/dist);
		camOffset = Mathf.Tan(b) * camRelatedZ;
		
		int signed = ball.transform.position.x > 0? -1:1;
		
		return camOffset*signed;
	}
	
	public void reset() {
		// A tap in Update can call reset while the delayed one is still pending, so the pending
		// call is cancelled first.
		cancelInvokeManual();
		
		// Wall and one-shot games end when no balls remain, timed and tour games when time runs
		// out; other modes never end here.
		switch(GameManager.GetInstance().currMode) {
			case GameStatic.MODE_WALL:
			case GameStatic.MODE_ONESHOT:
				if (currGm.GetBallLeft() <= 0 ) {
					currGm.gameEnd();
					hud.OnSummary();
					sm.PlaySfx("whisp_finish");
					return;
				}
			break;
			case GameStatic.MODE_TIMED:
			case GameStatic.MODE_TOUR:
				if (currGm.GetTimeLeft() <= 0) {
					currGm.gameEnd();
					hud.OnSummary();
					sm.PlaySfx("whisp_finish");
					return;
				}
			break;
		}
		
		// The ball moves back with level: level 4 gives 0.5, so with randomBallResetZ 4 the ball
		// starts 2 units behind beginPos, at a random x within ±randomBallResetX.
		float ballLevel = currGm.GetCurrLevel() * 1.0f / 8.0f;
		
		float resetX = Random.Range(-randomBallResetX, randomBallResetX);
		float resetZ = ballLevel  * -randomBallResetZ;
		
		multiple = 1;
		bonusPt = 0;
		bonusTime = 0;
		basePt = 10;
		
		// A zero trail time keeps the teleport from drawing a streak; resetTrail restores it 0.1 s
		// later.
		tr.time = 0.0f;
		float rx = gameObject.GetComponent<SmoothFollow2>().camRot.x;
		ball.transform.position = new Vector3(beginPos.x+resetX, beginPos.y, beginPos.z+resetZ);
		
		
		// getCamOffset reads the ball's new position, so this must come after the ball is moved.
		Camera.main.transform.position = new Vector3(ball.transform.position.x + getCamOffset(), ball.transform.position.y + camRelatedY, ball.transform.position.z + camRelatedZ);
		Camera.main.transform.LookAt(goalDoor.transform.position);
		
		// Replaces the quaternion's x component with SmoothFollow2's camRot.x, keeping y, z and w
		// from the LookAt result.
		Camera.main.transform.localRotation = new Quaternion(rx, Camera.main.transform.rotation.y, Camera.main.transform.rotation.z, Camera.main.transform.rotation.w);
		cm.reset();
		mMover.reset(false);
		tMover.reset(false);
		
		scoreHit.reset();
		
		ball.rigidbody.angularVelocity = new Vector3(0,0,0);
		
		ball.rigidbody.velocity = new Vector3(0,0,0);
		
		triggered = false;
		gs.HasGoal = false;
		blockTriggered = false;
		
		
		cg.dispose();
		roundOver = false;
		
		board.reset();
		
		gk.reset();
		// The level is updated before currGm.newShot so the next shot is set up at the current
		// level.
		updateLevel();
		
		currGm.newShot();
		
		checkGuide();
		
		if (wp.isEnabled)
			wp.reset();
		
		Invoke("resetTrail", 0.1f);
	}
	
	private void resetTrail() {
		tr.time = GameStatic.TRAIL_DELAY;
	}
	
	private void updateLevel() {
		int mode = GameManager.GetInstance().currMode;
		
		// Tour mode and any mode number of 5 or more never level up here.
		if (mode == GameStatic.MODE_TOUR || mode >= 5)
			return;
		
		int[] progress = LevelController.parseLevel(currGm.GetScore(), currGm.GetCurrLevel());
		
		// Only one level is added per reset, even if the score has passed several caps.
		if (progress[0] <= 0) {
			currGm.AddLevel(1);
			hud.playLevelUp();
			gk.initAbility();
		}
	}
	
	private float getBallDirection() {
		// Degrees of forward speed against absolute sideways speed: 90 means straight ahead, 45
		// means equal z and |x|; Update counts under 30 as a miss.
		float condition = Mathf.Atan(ball.rigidbody.velocity.z/ Mathf.Abs(ball.rigidbody.velocity.x))/Mathf.PI*180;
		
		return condition;
	}
	
	private void cancelInvokeManual() {
		if (IsInvoking("reset"))
			CancelInvoke("reset");
	}
	
	private void checkGuide() {
		if (guide == null)
			return;
		
		guide.GetComponent<PlayGuide>().checkActive();
	}
	
	private void playGoal() {
		// The integer Random.Range excludes its maximum, so this picks "gol_1" or "gol_2".
		string num = Random.Range(1, 3).ToString();
		string str = "gol_" + num;
		
		print ("name: "+ str);
		
		sm.PlaySfx(str);
	}
	
	private void playMiss() {
		
		sm.PlaySfx("miss");
	}
	
	// Update is called once per frame
	void Update () {
		if (camDone == false) {
			// camera moving cam from top to the cam position.
			float distCovered = (Time.time - camStartTime) * camSpeed;
		    float fracJourney = distCovered / camJourney;
			 Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, camInitPos, fracJourney);
			
			if (Vector3.Distance(Camera.main.transform.position, camInitPos) < 0.1f) {
				hud.rgReset();
				camDone = true;
			}
			return;
		}
		
		// Shots are ignored until the HUD's readyGo reports initDone.
		if (canStart == false) {
			readyGo rg = hud.GetComponentInChildren<readyGo>();
			
			if (rg.initDone == true) {
				canStart = true;
				checkGuide();
			}
			
			return;
		}
		
		// After a result, a touch end or mouse release skips the remaining delay, but only once
		// the keeper's animation has stopped.
		if (blockTriggered || triggered) {
			if (gk.animation.isPlaying == false) {
				if (Input.touches.Length > 0) {
					 if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						 reset();
					 }
				}

				if (Input.GetMouseButtonUp(0)) {
					reset();
					
				}
			}
			
		}
		if (GameManager.GetInstance().currMode == GameStatic.MODE_OVER) {
		}
		else if (GameManager.GetInstance().currMode == GameManager.PAUSE) {
			Time.timeScale = 0f;
		}
		else if (GameManager.GetInstance().currMode == GameManager.UI) {
			Time.timeScale = 1f;
		}
		else {
			Time.timeScale = 1f;
			
			if (roundOver == true)
				return;
			
			// No miss or goal checks run until Clickmove reports a kick.
			if (cm.Kicked == false) {
				return;
			}
			
			// Any single rule below marks a miss: past the goal plane, above HEIGHT_LIMIT, not
			// moving forward, heading outward beyond ±forCalc.localScale.x, flattening out too far
			// from the wall or too low and slow, too far from the keeper, too shallow an angle, or
			// fallen below y -5.
			if (triggered == false) {
			
				if (ball.transform.position.z > goalDoor.transform.position.z) {
					blockTriggered = true;
				} 
				
				
				if (ball.transform.position.y > GameStatic.HEIGHT_LIMIT) {
					blockTriggered = true;
				}
				
				if (ball.rigidbody.velocity.z <= 0) {
					blockTriggered = true;
				}
				
				
				if (ball.transform.position.x > forCalc.localScale.x ) {
					if (ball.rigidbody.velocity.x > 0 )
						blockTriggered = true;
				}
				
				if (ball.transform.position.x < -forCalc.localScale.x ) {
					if (ball.rigidbody.velocity.x < 0 )
						blockTriggered = true;
				}
				
				
				
				// These distance checks apply only once vertical speed has nearly died out.
				if (Mathf.Abs(ball.rigidbody.velocity.y) <= 0.4f) {
					if (Vector3.Distance(ball.transform.position, wp.transform.position) > cm.distanceTotal) {
						blockTriggered = true;
					}
				
					if (ball.rigidbody.position.y <= 3) {
						if (ball.rigidbody.velocity.z <= 5) {
							// too weak.
							blockTriggered = true;
						}
					
					}
				}
			
				if (Vector3.Distance(ball.transform.position, gk.transform.position) > cm.distanceTotal) {
					blockTriggered = true;
				}
				
				if (getBallDirection() < 30f) {
					blockTriggered = true;
				}
					
				if (ball.transform.position.y < -5) {
					blockTriggered = true;
				}
			}
			
			if (triggered) {
				// An empty board means no result has been shown for this shot, so the score is
				// applied once.
				if (board.Text == string.Empty) {
					// E.g. basePt 20, multiple 3 at level 2 outside tour mode shows "20x3x2" and
					// adds 120; a plain 10-point goal shows "10" and adds 10.
					string str = basePt.ToString();
					if (multiple > 1) {
						str = str + "x" + multiple.ToString();
					}
					
					if (currGm != null && currGm.GetCurrLevel() > 1 && GameManager.GetInstance().currMode != GameStatic.MODE_TOUR && basePt > 10) {
						str = str + "x" + currGm.GetCurrLevel().ToString();
					}
					
					// Timed mode shows the bonus seconds, or GOAL when there are none, instead of
					// the point label.
					if (GameManager.GetInstance().currMode == GameStatic.MODE_TIMED) {
						if (bonusTime > 0 ) {
							showScore("+"+bonusTime.ToString()+" SECS");
						}
						else {
							showScore("GOAL");
						}
					} else
						showScore(str);
						
					int value = basePt * multiple;
					
					if (GameManager.GetInstance().currMode != GameStatic.MODE_TOUR && basePt > 10) {
						value *= currGm.GetCurrLevel();
					}
					
					currGm.onGoal(value);
					
					
					// Passes this shot's bonus seconds, 0 when none were earned, on every goal.
					currGm.SetTimeLeft(bonusTime);
					
					totalScore = currGm.GetScore();
					playGoal();
				}
				print ("score: " +currGm.GetScore() );
		   } 
		   else if (blockTriggered) {
				if (board.Text == string.Empty) {
					showScore(GameStatic.MISS_STR);
					currGm.onMiss();
					playMiss();
				}
				
		   }
		   
		   // roundOver makes later frames return early, so reset is scheduled only once per shot.
		   if (blockTriggered || triggered) {
				roundOver = true;
				Invoke("reset", GameStatic.NEW_ROUND_DELAY);
		   }
		}
	}
}
