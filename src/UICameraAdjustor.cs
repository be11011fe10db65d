using UnityEngine;

[RequireComponent(typeof(UICamera))]
public class UICameraAdjustor : MonoBehaviour {
	
	//this size is the toggle for 800*480 device, you can change this size , but make sure its bigger than your device(800*480)
	private float device_width;
	private float device_height;
	private float standard_width = 480f;
	private float standard_height = 800f;
	
	void Awake () {
		device_width = Screen.width;
		device_height = Screen.height;
		SetCameraSize();
	}

	private void SetCameraSize(){
		float toggle_rate = 0;
		float standard_rate = standard_width/standard_height;
		float device_rate = device_width/device_height;
		if(device_rate < standard_rate)
		{
			toggle_rate = standard_rate/device_rate;
			camera.orthographicSize = toggle_rate;
		}
		
	}
	
}
