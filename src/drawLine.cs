/*
 * Records the mouse position into a LineRenderer, adding one new vertex per frame for the first
 * 300 frames.
 */
using UnityEngine;

public class drawLine : MonoBehaviour {
	public Material aMat;
	private LineRenderer mLine;
	int i;

	// Use this for initialization
	void Start () {

		mLine = gameObject.AddComponent("LineRenderer") as LineRenderer;

		mLine.SetWidth(1f,1f);
		mLine.SetVertexCount(3000);
		mLine.SetColors(Color.yellow, Color.green);
		mLine.material = aMat;
		mLine.material.color = new Color(0f,1f,0f,0.25f);
		mLine.renderer.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if( i < 300){ 
			// Screen pixel coordinates are used as they are for the vertex positions.
			mLine.SetPosition(i++, Input.mousePosition);
		}
	}
}
