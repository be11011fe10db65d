/*
 * Kicks the ball from a swipe like the track-based shooter, but keeps only two points. The start
 * point is the last position seen below TriggerLine, and the end point is the position frameDelay
 * fixed steps after the swipe crosses the line. FixedUpdate waits for Main's camDone and sends
 * input to touchMode on the iPhone player or mouseMode in the Windows editor. A zero start point
 * means "none yet", and reset puts it back, so each kick needs a new swipe that begins below the
 * line.
 */
using UnityEngine;

public class ClickmoveNew : MonoBehaviour {
	public float beginHeight = 0.2f;
	public float endHeight;
	
	private Touch bTouch;
	private Touch lastTouch;
	
	private Vector3[] tracks;
	private bool isTracking;
	
	public float deltaTouch;
	
	private Vector3 triggerPoint;
	private bool isTrailing;
	private bool kicked;
	public float TriggerLine = 0.3f;
	public float speedDivide = 0.5f;
	public float forceAddition = 1.0f;
	
	public float curveMultiplyer = 50f;
	
	private GameObject forCalc;
	public GameObject ball;
	public GameObject goal;
	private Vector3 beginPos;
	private Vector3 endPos;
	
	private float accSpeed;
	
	private Vector3 mousePos;
	
	/// <summary>
	/// Used by both input modes: with 5, the kick lands on the sixth fixed step after crossing.
	/// </summary>
	public int frameDelay = 5;
	
	private int kickFrames;
	
	public  float distanceTotal;
	
	private Vector3 targetPoint;

	private Main mn;
	private HUD hud;

	public Vector3 TargetPoint
	{
		get { return targetPoint; }
	}
	
	/// <summary>
	/// distanceTotal is not computed again here; it keeps the value from Start.
	/// </summary>
	public void reset(){
		kicked = false;
		isTracking = false;
		beginPos = Vector3.zero;
		endPos = Vector3.zero;
		accSpeed = 0.0f;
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
	}
	
	void touchMode () {
		if(Input.touches.Length == 0){
			return;
		}

		if(kicked){
			return;
		}
		
		//当前点的Y低于屏幕总高度的TriggerLine,开始锁定
		mousePos = Input.touches[0].position;
		// While tracking has not started, beginPos follows the finger through the start zone, so
		// the start point is the last one before crossing.
		if(mousePos.y/Screen.height < TriggerLine){
			if(!isTracking){
				beginPos = mousePos;
			}
		}else{
			//如果当前点的Y高于屏幕总高度的TriggerLine,锁定目标点
			if(beginPos == Vector3.zero){
				// A zero start point is the value reset leaves, so a swipe that began above the
				// line cannot start tracking.
				return;
			}
			if(!isTracking){
				isTracking = true;
				isTrailing = true;
				kickFrames = 0;
				triggerPoint = mousePos;
			}
		}
		
		
		
		if(isTracking){
			// A start point at exactly x 0 is treated as no start point.
			if(beginPos.x == 0){
				return;
			}
			if(kickFrames < frameDelay){
				kickFrames ++;
				return;
			}
			// The end point is simply where the finger is after the delay.
			endPos = mousePos;
			
			float deltaXrotation = (endPos.x - beginPos.x)/Screen.width;
			float speed = (endPos.y)/Screen.height;
			Vector3 newSpeed = new Vector3((endPos.x - beginPos.x)/Screen.width,(endPos.y - beginPos.y)/Screen.height,0);
			
			float forceZ = distanceTotal * speedDivide * forceAddition;
			
			// Example: from (400,100) to (550,500) on a 1000×1000 screen with scale (10,8) gives x
			// 1.5, y 4 and z distanceTotal × 0.5 × 1.
			targetPoint = new Vector3(deltaXrotation*forCalc.transform.localScale.x,speed * forCalc.transform.localScale.y, forceZ);//根据屏幕映射踢球角度
			ball.rigidbody.AddForce(targetPoint, ForceMode.VelocityChange);//给球加force
			
			float currBallSize = (ball.collider as SphereCollider).radius;
			Vector3 torqueSpin = new Vector3(newSpeed.x * currBallSize ,newSpeed.y * currBallSize ,0) ;//转向扭矩
			ball.rigidbody.AddTorque(torqueSpin*20);
			
			kicked = true;

			mn.shot++;
		}
	}	
	
	void mouseMode () {
		if (kicked) {
			return;
		}
		
		// Read every step, even when no button is held, so after the delay the end point is
		// wherever the cursor is, even after release.
		mousePos = Input.mousePosition;
		
		if (Input.GetMouseButton(0)) {
			
			if(mousePos.y/Screen.height < TriggerLine){
				if(!isTracking){
					beginPos = Input.mousePosition;
				}
			}else{
				// An x of 0 means no start point has been seen below the line.
				if(beginPos.x == 0){
					return;
				}
				if(!isTracking){
					isTracking = true;
					isTrailing = true;
					kickFrames = 0;
					triggerPoint = mousePos;
				}
			}
		}
		
		
		
		if(isTracking){
			if(kickFrames < frameDelay){
				kickFrames ++;
				return;
			}			
			endPos = mousePos;
			
			float deltaXrotation = (endPos.x - beginPos.x)/Screen.width;
			float speed = (endPos.y)/Screen.height;
			Vector3 newSpeed = new Vector3((endPos.x - beginPos.x)/Screen.width,(endPos.y - beginPos.y)/Screen.height,0);
			
			float forceZ = distanceTotal * speedDivide * forceAddition;
			
			targetPoint = new Vector3(deltaXrotation*forCalc.transform.localScale.x,speed * forCalc.transform.localScale.y, forceZ);//根据屏幕映射踢球角度
			ball.rigidbody.AddForce(targetPoint, ForceMode.VelocityChange);//给球加force
			
			float currBallSize = (ball.collider as SphereCollider).radius;
			Vector3 torqueSpin = new Vector3(newSpeed.x * currBallSize ,newSpeed.y * currBallSize ,0) ;//转向扭矩
			ball.rigidbody.AddTorque(torqueSpin*20);
			
			kicked = true;

			mn.shot ++;
		}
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
		centerPos -= new Vector3(0, 1f ,0);						//计算中心偏移
		Vector3 riseRelCenter = ball.transform.position - centerPos;
		Vector3 setRelCenter = target - centerPos;
		
		ball.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter,     Time.time);         //计算曲线
		ball.transform.position += centerPos;
	}
	
	
	void FixedUpdate () {
		if(!mn.camDone){
			return;
		}
		
		if(kicked){
			// While a kicked ball still rises faster than 2 units per second, input is skipped
			// altogether.
			if(ball.rigidbody.velocity.y>2){
				return;
			}
		}
		
		
		
		//触屏
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// Only the iPhone player reads touches here. Platforms other than the Windows editor
			// get no input.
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
