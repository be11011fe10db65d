using UnityEngine;

public class goalHandler : MonoBehaviour {
	public GameObject ball;
	public bool hasGoal;
	 
	GameObject sm;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if(hasGoal){
		}
	}
	void OnTriggerEnter(Collider target) {
		if(target.gameObject == ball){
			hasGoal = true;
		}
	}
}
