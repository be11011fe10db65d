/*
 * Turns each active descendant of this object into a scoring pad: each pad gets a ScoreHitCheck
 * holding a multiplier read from its name, a trigger collider, and a slot in the list that reset()
 * walks between shots.
 */
using UnityEngine;

public class InitScoreHitCheck : MonoBehaviour {
	
	public bool triggered;
	// Use this for initialization
	private BetterList<ScoreHitCheck> pads;
	void Start () {
		initScoreArea();
	}
	
	void initWallGame() {
		
	}
	
	void initPractise() {
		
	}
	
	void initChallange() {
		
	}
	
	void initTournament() {
		
	}
	
	void initInvites() {
		
	}
	
	void initScoreArea() {
		pads = new BetterList<ScoreHitCheck>();
		foreach(Transform t in gameObject.GetComponentsInChildren<Transform>()) {
			if (t.gameObject == gameObject)
				continue;
			
			// Drops the first character of the name and parses the rest, so a name whose remainder
			// is not an integer throws here.
			int k = int.Parse(t.gameObject.name.Substring(1,t.gameObject.name.Length - 1));
			t.gameObject.AddComponent<ScoreHitCheck>();
			
			ScoreHitCheck sh = t.gameObject.GetComponent<ScoreHitCheck>();
			sh.multipleNum = k;
			
			
			t.gameObject.collider.isTrigger = true;
			
			pads.Add(t.gameObject.GetComponent<ScoreHitCheck>());
		}
	}
	
	public void reset() {
		triggered = false;
		
		foreach(ScoreHitCheck sh in pads) {
			sh.reset();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
