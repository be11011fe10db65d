/*
 * Turns an upward swipe that starts below a horizontal screen line into a kick, then bends the
 * ball sideways while the swipe goes on. FixedUpdate reads touches or the mouse, and trackTouch
 * collects the swipe's points. When a point crosses TriggerLine and a recorded track began below
 * it, tracking starts. Once enough points exist, a launch vector is built from the swipe's
 * horizontal span, its final height and the distance to the goal, and added to the ball's
 * velocity. After the kick, Update keeps pushing the ball sideways from the track until Main
 * reports a trigger, and reset rearms everything for the next ball.
 */
using UnityEngine;

public class Clickmove : MonoBehaviour {
	public float beginHeight = 0.2f;
	/// <summary>
	/// Start overwrites this with beginHeight plus 0.1, so a value set in the Inspector is not
	/// kept.
	/// </summary>
	public float endHeight;
	
	private Touch bTouch;
	private Touch lastTouch;
	private float lastOffset;
	/// <summary>
	/// Screen-space points of the current swipe, created on first use by trackTouch; the kick reads
	/// the first, second and last entries.
	/// </summary>
	private BetterList<Vector3> tracks;

	/// <summary>
	/// Set when the swipe crosses TriggerLine; it stays true after the kick so Update keeps bending
	/// the ball until reset clears it.
	/// </summary>
	private bool isTracking;
	private float startTime;
	
	public float deltaTouch;

	/// <summary>
	/// Screen position where the swipe was first seen above TriggerLine.
	/// </summary>
	private Vector3 triggerPoint;
	private bool isTrailing;
	private bool kicked;
	/// <summary>
	/// Fraction of screen height: on a screen 1000 pixels high, 0.3 puts the line at y 300, and a
	/// swipe must start below it.
	/// </summary>
	public float TriggerLine = 0.3f;
	public float speedDivide = 0.5f;
	public float forceAddition = 1.0f;

	public float curveMultiplyer = 50f;

	/// <summary>
	/// Its localScale turns screen fractions into the launch vector's x and y, so a scene object
	/// named forCalc is needed before any kick.
	/// </summary>
	private GameObject forCalc;
	public GameObject ball;
	public Vector3 ballBeginPos;
	public GameObject goal;
	private Vector3 beginPos;
	private Vector3 endPos;

	private float accSpeed;

	private Vector3 mousePos;

	/// <summary>
	/// Used only by mouseMode: the number of fixed steps to wait after tracking starts before
	/// kicking.
	/// </summary>
	public int frameDelay = 3;

	private int kickFrames;

	public  float distanceTotal;

	private Vector3 targetPoint;

	private float deltaX;

	private Main mn;
	private HUD hud;
	private SoundManager sm;

	public Vector3 TargetPoint
	{
		get { return targetPoint; }
	}

	/// <summary>
	/// Rearms the shooter. It must run after the ball has been placed, because ballBeginPos and
	/// distanceTotal are read again from the ball's current position, and distanceTotal sets the
	/// next launch's forward part.
	/// </summary>
	public void reset(){
		kicked = false;
		isTracking = false;
		beginPos = Vector3.zero;
		endPos = Vector3.zero;
		accSpeed = 0.0f;
		deltaX = 0.0f;
	
		ballBeginPos = ball.transform.position;
		distanceTotal = Vector3.Distance(ball.transform.position, goal.transform.position);

		if(tracks != null){
			tracks.Release();
		}
	}

	public bool IsTracking
	{
		get { return isTracking; }
		set{isTracking = value;}
	}

	public bool Kicked
	{
		get { return kicked; }
		set{kicked = value;}
	}

	public bool IsTrailing
	{
		get { return isTrailing; }
		set{isTrailing = value;}
	}

	// Use this for initialization
	void Start () {
		ball.transform.LookAt(goal.transform.position);
		distanceTotal = Vector3.Distance(ball.transform.position, goal.transform.position);
		endHeight = beginHeight + 0.1f;
		forCalc = GameObject.Find("forCalc");
		mn = Camera.main.GetComponent("Main") as Main;
		hud = Camera.main.GetComponent("HUD") as HUD;

		sm = GameObject.Find("sfxManager").GetComponent<SoundManager>();
	}


	private void touchNew(){
		if(Input.touches.Length == 0){
			return;
		}
	}

	private void touchMode(){
		if(Input.touches.Length == 0){
			return;
		}


		// Only the first finger is read.
		Touch thisT = Input.touches[0];

		// Points are recorded before the kicked check, so the track keeps growing after the kick
		// and trackCurve follows the finger.
		if(thisT.phase == TouchPhase.Moved){
			trackTouch(Input.GetTouch(0).position);
		}
		if(kicked){
			return;
		}


		mousePos = thisT.position;
		// Back in the start zone, a new press, a lift or a still finger stops tracking and
		// discards the track, so the next swipe starts fresh.
		if(mousePos.y/Screen.height < TriggerLine){
			if(thisT.phase == TouchPhase.Began || thisT.phase ==TouchPhase.Ended|| thisT.phase == TouchPhase.Stationary ){
				isTracking = false;
				kickFrames = 0;

				if(tracks != null){
					tracks.Release();
				}
			}
		}else{
			if(!isTracking){
				// Tracking begins only if the recorded swipe started below the line. trackTouch
				// never records a swipe that starts above it, so such a swipe cannot kick.
				if(tracks != null && tracks.size > 0 && tracks[0].y/Screen.height < TriggerLine){
					isTracking = true;
					isTrailing = true;
					kickFrames = 0;
					triggerPoint = mousePos;
				}
			}
		}


		
			
		if(isTracking){
			// Kicks on the first fixed step that has at least five points. There is no frameDelay
			// wait here, unlike in mouseMode.
			if (tracks.size<=4){
				return;
			}
			beginPos = tracks[0];
			
			Vector3 secondP = tracks[1];
			
			endPos = tracks[tracks.size-1];
			
			float deltaXrotation = (endPos.x - beginPos.x)/Screen.width;
			float speed = (endPos.y)/Screen.height;
			Vector3 newSpeed = new Vector3((secondP.x - beginPos.x)/Screen.width,(endPos.y - beginPos.y)/Screen.height,0);
			
			// The forward part ignores swipe speed: distanceTotal 20 with speedDivide 0.5 and
			// forceAddition 1 gives 10.
			float forceZ = distanceTotal * speedDivide * forceAddition;
			
			// Example: a swipe from x 400 to x 600 on a screen 1000 wide is 0.2; with scale x 10
			// that gives 2, and with the ball at x 5, xOffset is 2 - 5 = -3.
			float xOffset = deltaXrotation*forCalc.transform.localScale.x - ball.transform.position.x;

			// mul is the sign of the ball's x, so distanceFix's unsigned offset is pushed away
			// from the centre line, and it is zero when the ball sits at x 0.
			int mul = 0;
			if(ball.transform.position.x > 0){
				mul = 1;
			}else if(ball.transform.position.x < 0){
				mul = -1;
			}

			float distanceOffset = distanceFix(forceZ);
			
			// The height is the swipe's end as a fraction of screen height: ending at y 800 of
			// 1000 with scale y 5 gives 0.8 × 5 × 1.2 = 4.8.
			targetPoint = new Vector3(xOffset + mul*distanceOffset,speed * forCalc.transform.localScale.y * 1.2f, forceZ);//根据屏幕映射踢球角度
			// VelocityChange adds targetPoint straight onto the velocity, ignoring the ball's
			// mass.
			ball.rigidbody.AddForce(targetPoint, ForceMode.VelocityChange);//给球加force
			
			float currBallSize = (ball.collider as SphereCollider).radius;
			
			// kicked blocks any further launch until reset; Main's shot counter goes up once per
			// kick.
			kicked = true;
			startTime = Time.time;
			
			sm.PlaySfx("kicks");
			mn.shot++;
		}
	}

	/// <summary>
	/// Below or on the line, the first point is always kept and later points only if they are
	/// higher than the last one. Above the line, points are appended only once a track exists, with
	/// no rising check.
	/// </summary>
	private void trackTouch(Vector3 pos){
		if(tracks == null){
			tracks = new BetterList<Vector3>();
		}

		if(pos.y/Screen.height <= TriggerLine){

			if(tracks.size == 0){
				tracks.Add(pos);
			}else{

				if(pos.y > tracks[tracks.size-1].y){
					tracks.Add(pos);
				}
			}
		}else{
			if(tracks.size>0){
				tracks.Add(pos);
			}
		}
	}

	/// <summary>
	/// Scales the forward shortfall by the sine of the ball's angle to the goal axis. With the ball
	/// at x 5, distanceTotal 20 and force 10, sin(asin(0.25)) = 0.25, so the result is |20 - 10| ×
	/// 0.25 = 2.5. The ball's x must stay within ±distanceTotal, or Mathf.Asin returns NaN.
	/// </summary>
	float distanceFix(float force){

		float calVal,distanceOffset;
		float ballAngle = Mathf.Asin(ball.transform.position.x/distanceTotal);
		distanceOffset = Mathf.Abs((distanceTotal-force) * Mathf.Sin(ballAngle));

		return distanceOffset;
	}
	
	/// <summary>
	/// Does the same as touchMode with the left mouse button. A held button stands for a moved
	/// finger, and the kick waits frameDelay steps and needs only three points.
	/// </summary>
	void mouseMode () {
		if (Input.GetMouseButton(0)) {
			mousePos = Input.mousePosition;
		}

		if (Input.GetMouseButton(0)) {
			trackTouch(mousePos);
		}
		if(kicked){
			return;
		}

		if (Input.GetMouseButton(0)) {
			
			// Crossing the line counts only while the button is held.
			if(mousePos.y/Screen.height >= TriggerLine){
				if(!isTracking){
					if(tracks.size > 0 && tracks[0].y/Screen.height < TriggerLine){
						isTracking = true;
						isTrailing = true;
						kickFrames = 0;
						triggerPoint = mousePos;
					}
				}
			}
		}
		
		if(isTracking){
			// With frameDelay 3, the kick lands on the fourth fixed step after tracking starts, so
			// more points can gather.
			if(kickFrames < frameDelay){
				kickFrames ++;
				return;
			}
			if(tracks.size<3){
				return;
			}
			
			beginPos = tracks[0];
			
			Vector3 secondP = tracks[1];
			
			endPos = tracks[tracks.size-1];

			float deltaXrotation = (endPos.x - beginPos.x)/Screen.width;
			float speed = (endPos.y)/Screen.height;
			// Spin input: x is the horizontal step between the first two points, and y is the
			// whole swipe's vertical span, both as screen fractions.
			Vector3 newSpeed = new Vector3((secondP.x - beginPos.x)/Screen.width,(endPos.y - beginPos.y)/Screen.height,0);

			float forceZ = distanceTotal * speedDivide * forceAddition;
			
			float xOffset = deltaXrotation*forCalc.transform.localScale.x - ball.transform.position.x;

			int mul = 0;
			if(ball.transform.position.x > 0){
				mul = 1;
			}else if(ball.transform.position.x < 0){
				mul = -1;
			}

			float distanceOffset = distanceFix(forceZ);
			print("distanceOffset: "+distanceOffset);
			
			targetPoint = new Vector3(xOffset + mul*distanceOffset,speed * forCalc.transform.localScale.y, forceZ);//根据屏幕映射踢球角度
			ball.rigidbody.AddForce(targetPoint, ForceMode.VelocityChange);//给球加force
			
			float currBallSize = (ball.collider as SphereCollider).radius;
			// Example: newSpeed (0.05, 0.4) with radius 0.5 gives (0.025, 0.2), then × 20 = (0.5,
			// 4).
			Vector3 torqueSpin = new Vector3(newSpeed.x * currBallSize ,newSpeed.y * currBallSize ,0) ;//转向扭矩
			ball.rigidbody.AddTorque(torqueSpin*20);
			
			kicked = true;
			startTime = Time.time;

			sm.PlaySfx("kicks");
			mn.shot ++;
		}

		
		
	}

	/// <summary>
	/// Needs at least five points. The push comes from the horizontal distance between the track's
	/// middle point and its newest point.
	/// </summary>
	void trackCurve(){
		if(tracks.size<5){
			return;
		}
		Vector3 beginPos = tracks[0];

		Vector3 midPos = tracks[tracks.size/2];

		float moveTotal = (triggerPoint.x + tracks[tracks.size-1].x)/2;

		// Example: newest x 700, middle x 600, screen width 1000 gives 0.1 × 5 = 0.5 added to x
		// velocity.
		float speed1 = (tracks[tracks.size-1].x - midPos.x)/Screen.width * 5f;
		Vector3 sx = new Vector3(speed1,0,0);

		
		// This runs in every Update frame, so the push builds up for as long as the finger stays
		// to one side of the track's middle.
		ball.rigidbody.velocity +=sx;


	}

	void setCurve(){
		
		Vector3 sx;
		sx = new Vector3();
		float curveMax = 1.2f;
		float speed;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){

			if(Input.touchCount<=0 && accSpeed>=0){
				accSpeed /= 30;
				speed = accSpeed;
			}else{
				speed = (Input.GetTouch(0).position.x - triggerPoint.x)/Screen.width * 4f;
				accSpeed = speed;
			}
			sx = new Vector3(speed,0,0);

		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			speed = (Input.mousePosition.x - triggerPoint.x)/Screen.width * 2f;
			sx = new Vector3(speed,0,0);
		}

		ball.rigidbody.velocity +=sx;
	}

	void curveTry(GameObject ball,Vector3 target){				//移动计算功能
		Vector3 centerPos = (ball.transform.position + target) * 0.5F;
		centerPos -= new Vector3(0, 0.2f ,0);						//计算中心偏移
		Vector3 riseRelCenter = ball.transform.position - centerPos;
		Vector3 setRelCenter = target - centerPos;
		
		ball.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter,    (Time.time - startTime)/5);         //计算曲线
		ball.transform.position += centerPos;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Bending stops once Main reports triggered or blockTriggered.
		if(kicked && isTracking){

			if(mn.triggered || mn.blockTriggered){
				return;
			}

			trackCurve();
		}
	}

	/// <summary>
	/// Input runs in fixed steps, so kickFrames counts physics steps. Touches are read on the
	/// iPhone player and Android, the mouse in the Windows editor; elsewhere no kick happens.
	/// </summary>
	void FixedUpdate (){
		// No input is read until Main allows starting.
		if (!mn.canStart) {
			return;
		}

		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			touchMode();
		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			mouseMode();
		}
	}

	void cast(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;

		if(Physics.Raycast(ray, out hitInfo)){
			Vector3 direction = hitInfo.point - ball.transform.position;
			ball.rigidbody.AddForce(direction * 100);
		}
	}
}	
