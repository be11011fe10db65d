/*
 * Slides a target back and forth along x from its start position, and on reset jumps it to a
 * random x at least five units from its last spot, clearing its TargetCheck children.
 */
using UnityEngine;

public class TargetMover : MonoBehaviour {
	public float step ;
	public float distance ;
	public bool movable;
	int flag = 1;
	float lastX, startX;
	 
	// Use this for initialization
	void Start () {
		foreach(Transform child in gameObject.GetComponentInChildren<Transform>()){
 
			child.gameObject.AddComponent<TargetCheck>();
			
		}
		startX = transform.position.x;
		lastX = transform.position.x;
	}
	public void reset(){

		float getV;
		float v;
		while(true){
			getV = UnityEngine.Random.value - UnityEngine.Random.value;
			// getV lies in (-1, 1), and v adds distance/2 in getV's direction, so v falls in
			// (-distance, distance); for example, getV 0.4 with distance 10 gives 2 + 5 = 7.
			v =  getV * distance /2  + ((getV > 0)?1:(-1)) * distance/2;
			if(Mathf.Abs(startX + v - lastX) >=  5)break;	

		}
		transform.position = new Vector3(startX + v,transform.position.y,transform.position.z);
		foreach(TargetCheck tc in gameObject.GetComponentsInChildren<TargetCheck>()){
			tc.setStyle(false);
			tc.timeBonus = 0;
		}
		lastX = transform.position.x;
	}
	// Update is called once per frame
	void Update () {
		if(!movable)return;
		// Direction flips once x leaves [startX, startX + distance], after overshooting by up to
		// one frame's move.
		if(transform.position.x > startX + distance)flag = -1;
		else if(transform.position.x < startX)flag = 1;
		Vector3 v = new Vector3(step * flag, 0,0);
		transform.Translate(v * Time.deltaTime);
	}
}
