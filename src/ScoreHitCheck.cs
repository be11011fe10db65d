/*
 * Marks a multiplier pad hit: when the ball first enters any pad under the same root, Main's base
 * points are multiplied by multipleNum and the pad is shown highlighted until reset.
 */
using UnityEngine;

public class ScoreHitCheck : MonoBehaviour {
	private Color cc;
	public int multipleNum = 3;
	private float startA, triggerA = 0.5f;
	private InitScoreHitCheck padRoot;
	private Main mn;


	// Use this for initialization
	void Start () {
		
		gameObject.collider.isTrigger = true;
		mn = Camera.main.GetComponent<Main>();
		padRoot = gameObject.transform.root.GetComponent<InitScoreHitCheck>();
		renderer.enabled = false;
		cc = new Color(152f/255,246f/255,1,92f/255);
		reset();

	}
	void OnTriggerEnter(Collider ball) {
		if (ball.tag == "ball") {
			// padRoot.triggered and mn.triggered limit this to the first pad hit, and only while
			// Main is not already triggered.
			if (!padRoot.triggered && !mn.triggered) {
				// Multiplying only while basePt is still 10 stops stacking: 10 * 3 gives 30, and a
				// later pad finding 30 leaves it as it is.
				if (mn.basePt == 10) {
					mn.basePt *= multipleNum;
				}
				mn.CollisionChecked = true;
				renderer.enabled = true;
				// sharedMaterial is changed, so every renderer using this material gets the
				// colour, at alpha triggerA of 0.5.
				gameObject.renderer.sharedMaterial.color = new Color(cc.r,cc.g,cc.b,triggerA);
				padRoot.triggered = true;
			}
		}
	}
	public void reset() {
		renderer.enabled = false;
		gameObject.renderer.sharedMaterial.color = cc;
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
