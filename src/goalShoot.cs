using UnityEngine;

public class goalShoot : MonoBehaviour {

	private Main mn;
	private HUD hud;
	
	private bool hasGoal = false;
	private crossGenerator cg;
	
	public bool HasGoal{
		set {hasGoal = value;}
	}
    
	// Use this for initialization
	void Start () {
		mn = Camera.main.GetComponent<Main>();
		cg = GameObject.Find("Cross").GetComponent<crossGenerator>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider ball){
		if( ball.tag == "ball" && !hasGoal){
			// One goal a shot: Main's reset clears hasGoal for the next.
			hasGoal = true;
			mn.goal++;
			mn.triggered = true;
			
			print ("mn basept: " + mn.basePt);
			
		}
	}
	
}
