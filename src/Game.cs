/*
 * A singleton runs a ball-kick game. InitGame finds the ball, records its starting pose and the
 * camera position, then resets. Each frame, Update reads touch or keyboard input, which can launch
 * the ball with impulses, clear isReady and stamp shootTime. While the ball is in flight the
 * camera follows it along z, and 1.5 seconds after a shot resetBall restores the ball and camera.
 * InitGame must have returned true before Update runs, because the other methods use the ballGO
 * and ballRig it sets.
 */
using UnityEngine;

internal class Game
{
    private GameObject ballGO;

    private Vector3 ballOriginalPos = Vector3.zero;
    private Quaternion ballOriginalRotate;

    private Rigidbody ballRig;

    private string debugLog = string.Empty;

    private int score;

    private Vector3 cameraPos = Vector3.zero;

    public Game ()
    {
    }

    /// <summary>
    /// Created when the type is first used; GetInstance hands every caller this same object.
    /// </summary>
    private static Game gameInstance = new Game ();

    public static Game GetInstance ()
    {
        return gameInstance;
    }

    public string GetDebugLog ()
    {
        return debugLog;
    }

    public void PrintLog (string log)
    {
        // Replaces rather than appends, so only the latest message is shown.
        this.debugLog = log;
    }

    public void AddScore ()
    {
        // Each goal adds 10, so after three goals the log reads "score: 30".
        score += 10;

        PrintLog ("score: " + score);
    }

    // true: success
    // false: failed
    public bool InitGame ()
    {
        ballGO = GameObject.Find ("scene/ball");
        // Returns before any component is touched, so a missing ball is reported to the caller
        // instead of failing later.
        if (null == ballGO)
            return false;
        ballOriginalPos = ballGO.transform.localPosition;
        ballOriginalRotate = ballGO.transform.localRotation;
        ballRig = ballGO.GetComponent<Rigidbody> ();
        ballRig.collisionDetectionMode = CollisionDetectionMode.Continuous;
        
        // Kept so resetBall can restore the camera and Update can measure how far it has moved.
        cameraPos = Camera.main.transform.localPosition;

        resetBall ();

        PrintLog ("score: 0");

        return true;
    }

    public void FiniGame ()
    {
    }

	/// <summary>
	/// True while the ball waits for a shot; touch input is ignored while false.
	/// </summary>
	private bool isReady = true;

    // call by GameMain.Update
    public void Update ()
    {
        UpdateControl ();

		if (!isReady)
		{
	        // Uses wall-clock time since the shot rather than frame time; at 1500 ms or more the
	        // ball resets.
	        System.TimeSpan dateDiff = System.DateTime.Now - shootTime;
	        if ( dateDiff.TotalMilliseconds >= 1500 )
	        {
	            resetBall();
	        }
		}

        // Checked again because resetBall may have just set isReady, which skips the follow on
        // that frame.
        if (! isReady)
        {
            float deltaZball = ballGO.transform.localPosition.z - ballOriginalPos.z;
            float deltaZCamera = Camera.main.transform.localPosition.z - cameraPos.z;
            // Shifts the camera by the gap between the two offsets: if the ball has moved 4 along
            // z and the camera 3, the camera moves 1 more, so both offsets match.
            Camera.main.transform.localPosition += new Vector3 (0, 0, deltaZball - deltaZCamera);
        }

    }

    // call by GameMain.FixedUpdate
    public void FixedUpdate ()
    {

    }

    public void resetBall ()
    {
		isReady = true;
        // Stops the rigidbody's motion before the teleport so the ball does not keep its old
        // velocity.
        ballRig.Sleep ();
        ballGO.transform.localPosition = ballOriginalPos;
        ballGO.transform.localRotation = ballOriginalRotate;

        Camera.main.transform.localPosition = cameraPos;
    }

    private void UpdateControl ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            TouchControl ();
        } else
        {
            KeyboardControl ();
        }
    }

    Vector2 touchBegin = Vector2.zero;

    private System.DateTime shootTime = System.DateTime.Now;

    private void TouchControl ()
    {
		if (!isReady)
			return;
        int touchCount = Input.touchCount;
        if (touchCount <= 0)
            return;
        Touch beginTouch = Input.GetTouch (0);
        // A touch that has just begun records the start point; any other frame checks whether the
        // last touch has ended.
        if (beginTouch.phase == TouchPhase.Began)
        {
            touchBegin = beginTouch.position;
        } else
        {
            Touch endTouch = Input.GetTouch (touchCount - 1);
            if (endTouch.phase == TouchPhase.Ended)
            {
                float deltaX = endTouch.position.x - touchBegin.x;
                float deltaY = endTouch.position.y - touchBegin.y;

                // For a swipe with deltaX 40 and deltaY -100 the force is (20, 10, 50); the
                // absolute value means a downward swipe still pushes forward.
                Vector3 forceVector = new Vector3 (deltaX * 0.5f, 10, System.Math.Abs (deltaY) * 0.5f);

                ballRig.AddForce (forceVector, ForceMode.Impulse);

				// The spin grows with the sideways swipe and turns opposite to it.
				ballRig.AddTorque (new Vector3 (0, -deltaX * 5, 0), ForceMode.Impulse);

				isReady = false;
                shootTime = System.DateTime.Now;
            }
        }
    }

    private void KeyboardControl ()
    {
        bool isOpreatoin = false;

        // An else-if chain, so only one key counts per frame, with Up taking priority.
        if (Input.GetKeyDown (KeyCode.UpArrow))
        {
            ballRig.AddForce (new Vector3 (0, 10, 80), ForceMode.Impulse);
            isOpreatoin = true;
        } else if (Input.GetKeyDown (KeyCode.DownArrow))
        {
            ballRig.AddForce (new Vector3 (0, 3, 80), ForceMode.Impulse);
            isOpreatoin = true;
        } else if (Input.GetKeyDown (KeyCode.RightArrow))
        {
            ballRig.AddForce (new Vector3 (6, 10, 80), ForceMode.Impulse);
            ballRig.AddTorque (new Vector3 (0, 100, 30), ForceMode.Impulse);
            isOpreatoin = true;
        } else if (Input.GetKeyDown (KeyCode.LeftArrow))
        {
            ballRig.AddForce (new Vector3 (-6, 10, 80), ForceMode.Impulse);
            isOpreatoin = true;
        } else if (Input.GetKeyDown (KeyCode.Return))
        {
            // Return restores position only, not rotation or camera, and does not count as a shot.
            ballRig.Sleep ();
            ballGO.transform.localPosition = ballOriginalPos;
        }

        // Only the shot keys start the reset timer.
        if (isOpreatoin)
        {
			isReady = false;
            shootTime = System.DateTime.Now;
        }
    }

}
