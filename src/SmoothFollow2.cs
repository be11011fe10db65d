using UnityEngine;

public class SmoothFollow2 : MonoBehaviour {
	
	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 3.0f;
	// the height we want the camera to be above the target
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation;
	public float rotationDamping = 10.0f;

	public Transform camTarget;
	private GameObject fc;
	private Clickmove cm;
	public Quaternion camRot;
	private bool followStart;
	
	private void insertAdRect() {
		
	}
	// Use this for initialization
	void Start () {
		cm = Camera.main.GetComponent<Clickmove>();
		fc = GameObject.Find("forCalc");
		camRot = Camera.main.transform.rotation;
		insertAdRect();
	}
	
	// Update is called once per frame
	void Update () {
		followStart = cm.Kicked;
		if (!followStart) return;
		if (target.transform.position.z < transform.position.z) return;
		Vector3 wantedPos = new Vector3(transform.position.x - camTarget.position.x,camTarget.position.y,camTarget.position.z);;
		transform.position = Vector3.Lerp (transform.position, wantedPos, Time.deltaTime*damping);
		
	}
	public bool FollowStart {
		set { followStart = value; }
	}
}
