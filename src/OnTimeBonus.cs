/*
 * Adds GameStatic.TIME_BONUS to Main's bonus time when a ball-tagged collider enters the trigger,
 * and tints the pad green until reset restores the colour saved in Start.
 */
using UnityEngine;

public class OnTimeBonus : MonoBehaviour
{
	private Main mn;
	private Color startColor;
	// Use this for initialization
	void Start () {
		mn = Camera.main.GetComponent<Main>();
		startColor = gameObject.renderer.material.color;
	}
	void OnTriggerEnter(Collider ball) {
		if (ball.tag == "ball") {
			// Nothing stops a second entry, so each entry adds the bonus again.
			mn.bonusTime += GameStatic.TIME_BONUS;
			renderer.material.color = Color.green;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void reset() {
		print("timeBonus reset done");
		renderer.material.color = startColor;
		
	}
}
