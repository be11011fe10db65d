using UnityEngine;

public class ObsManager : MonoBehaviour {
	private int cm;
	// Use this for initialization
	void Start () {
		cm = GameManager.GetInstance().currMode;
	}
	
	public void setObs(int type) {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
