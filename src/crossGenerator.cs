/*
 * Shows a cross marker. On a non-keeper object, a ball entering the trigger places crossPf at the
 * ball's x and y, keeping the z crossPf started with. On a keeper, showBlocked places crossBlock
 * at the given point. The triggered flag allows one marker until dispose hides both and rearms.
 */
using UnityEngine;

public class crossGenerator : MonoBehaviour {

	public GameObject crossPf;
	public GameObject crossBlock;


	float localedZ;
	bool triggered;

	// Use this for initialization
	void Start () {
		localedZ = crossPf.transform.position.z;
		crossPf.renderer.enabled = false;
		crossBlock.renderer.enabled = false;
	}

	public void showBlocked(Vector3 pos){
		if(this.gameObject.tag != "keeper")return;
		print("showBlocked");
		crossBlock.renderer.enabled = true;
		crossBlock.transform.position = pos;
		crossBlock.transform.localScale = new Vector3(1f,1f,1f);
		crossBlock.animation.Play("crossExpand");
		triggered = true;
	}
	void OnTriggerEnter(Collider target) {
		if(this.gameObject.tag == "keeper")return;
		
		if(target.tag == "ball" &&  !triggered){

			Vector3 v = new Vector3(target.transform.position.x, target.transform.position.y, localedZ);
			crossPf.renderer.enabled = true;
			crossPf.transform.position = v;
			crossPf.transform.localScale = new Vector3(1f,1f,1f);
			crossPf.animation.Play("crossExpand");
			// A shot mark hides any block mark already shown.
			if(crossBlock.renderer.enabled)crossBlock.renderer.enabled = false;
			triggered = true;
		


		}
	}
	public void dispose(){
		crossPf.renderer.enabled = false;
		crossBlock.renderer.enabled = false;
		triggered = false;

	}



}
