using UnityEngine;

public class HUD : MonoBehaviour {
	private Main mn;
	private string deltaInfo;

	private Clickmove clickm;


	// Use this for initialization
	void Start () {
		initGUIStyle();
		mn = Camera.main.GetComponent("Main") as Main;
		clickm = Camera.main.GetComponent<Clickmove>();
	}
	
	// Update is called once per frame
	void Update () {
		// Clickmove is looked up on the main camera; without it this does nothing.
		if(!clickm){
			return;
		}



		deltaInfo =  ""+clickm.deltaTouch;

	}



	void initGUIStyle(){
	}

}
