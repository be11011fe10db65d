/*
 * Sets the game's score multiplier when the ball enters this pad's trigger. The value comes from
 * the object's name, and the pad turns green until reset.
 */
using UnityEngine;


public class multiplePad : MonoBehaviour {

	int multipleValue;
	Main mn;
	float[] hBound;
	float[] vBound;
	bool hitted;
	Quaternion startRot;

	public GameObject area;

	// Use this for initialization
	void Start () {
		// Drops the first character of the name, so "x5" gives 5 and "x10" gives 10.
		string numStr = gameObject.name.Substring (1, gameObject.name.Length - 1);
		multipleValue = int.Parse (numStr);
		mn = Camera.main.GetComponent<Main>();
	}

	public void init ()
	{
		this.collider.isTrigger = true;
	}
	

	void OnTriggerEnter (Collider ball)
	{
		if (ball.tag == "ball")
		{
			mn.multiple = multipleValue;
			this.renderer.material.color = Color.green;
			mn.sm.PlaySfx( "puan90" );
		}
	}


	public void reset ()
	{
		this.renderer.material.color = Color.white;
	}

	
	void Update () {
	

	}
}
