using UnityEngine;

public class FrameCollider : MonoBehaviour {

	crossGenerator cg;
	// Use this for initialization
	void Start () {
		cg = GameObject.Find("keeper").GetComponent<crossGenerator>();

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Any collision with an object tagged "ball" passes the ball's position to the keeper's
	/// crossGenerator.
	/// </summary>
	void OnCollisionEnter(Collision ball){
		if(ball.gameObject.tag == "ball"){
			cg.showBlocked(ball.transform.position);
		}
	}
}
