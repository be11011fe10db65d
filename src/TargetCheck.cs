/*
 * When the ball's collider enters this pad's trigger and Main's shared triggered flag is still
 * clear, the pad's name picks 30, 60 or 90 points and a sound. The pad is lit fully and Main gets
 * the points, and triggered is set, so later hits on any pad are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
public class TargetCheck : MonoBehaviour {
	private int scoreValue;
	public int timeBonus ;
	Main mn;
	static Dictionary<string,int> cj ;
	
	// Use this for initialization
	void Start () {

		mn = Camera.main.GetComponent<Main>();
		collider.isTrigger = true;
		setStyle(false);
		

	}
	public void setStyle(bool on){
		gameObject.renderer.material.color = new Color(1f,1f,1f,on?1f:GameStatic.TARGET_ALPHA);
	}
	// Update is called once per frame
	void Update () {
	

	}
	void OnTriggerEnter(Collider target) {
		if(mn.triggered)return;
		if(target.tag == "ball" ) {
			MonoBehaviour.print(gameObject.name + "touched");
	
			switch (gameObject.name){

			case "back":
				scoreValue = 30;
				// timeBonus is never reset here, so it grows from one hit to the next.
				timeBonus ++;
				mn.sm.PlaySfx("puan30");
				break;
			case "middle":
				scoreValue = 60;
				timeBonus +=2;
				mn.sm.PlaySfx("puan60");
				break;
			case "front":
				scoreValue = 90;
				timeBonus +=3;
				mn.sm.PlaySfx("puan90");
				break;
			}
			setStyle( true);
			mn.basePt = scoreValue;
			if(GameManager.GetInstance().currMode != GameStatic.MODE_TOUR)mn.bonusTime += timeBonus;
			mn.triggered = true;
		}
	}
}
