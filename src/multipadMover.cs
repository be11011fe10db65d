/*
 * Moves a multiplier pad around a rectangle whose corners are children of limitObj. reset puts it
 * at a random point inside the rectangle. Update moves it each frame and reverses the direction on
 * an axis once it passes that axis's edge.
 */
using UnityEngine;

public class multipadMover : MonoBehaviour {

	public  GameObject limitObj;
	public float speed = 1f;
	public float speedY = 1f;
	public bool hasChild;

	GameObject[] pads;

	Vector3 TL;
	Vector3 TR;
	Vector3 BL;
	Vector3 BR;

	void Awake()
	{
		// The random position and the bounce use only TL, TR and BL; BR is read but never used.
		TL = limitObj.transform.Find("TL").position;
		TR = limitObj.transform.Find("TR").position;
		BL = limitObj.transform.Find("BL").position;
		BR = limitObj.transform.Find("BR").position;

		if (hasChild)
		{
			pads = new GameObject[2] {
				transform.FindChild ("x5").gameObject
				,transform.FindChild ("x10").gameObject
				};
		}
	}

	void Start () 
	{
		reset ();
	}

	public void reset (bool isInit = true)
	{
		//random position set
		float randomPosX = Random.value * (TR.x - TL.x) + TL.x;
		float randomPosY = Random.value * (TL.y - BL.y) + BL.y;
		transform.position = new Vector3 (randomPosX, randomPosY, this.transform.position.z);

		// Start uses the default of true, so at start the pad is only repositioned. A call with
		// false also resets the child pads and any OnTimeBonus.
		if (isInit) return;
		if (hasChild)
		{	
			foreach ( GameObject g in pads)
			{
				print ("init child pads");
				multiplePad mp = g.GetComponent<multiplePad> ();
				if (mp)
				{
					mp.reset();
				}
			}
		}

		OnTimeBonus bonus = gameObject.GetComponentInChildren<OnTimeBonus> ();
		if (bonus != null)
		{
			bonus.reset();
		}

	}

	public GameObject[] Pads
	{
		get {return pads;}
	}

	void Update () 
	{

		transform.Translate (new Vector3(speed,speedY,0) * Time.deltaTime);
		// The direction flips only after the pad has crossed an edge, so it can end up one frame's
		// step outside the rectangle.
		if (this.transform.position.x > TR.x || transform.position.x < TL.x)  
		{
			speed*=-1f;
		}

		if (this.transform.position.y > TL.y || transform.position.y < BL.y)  
		{
			speedY*=-1f;
		}
	}
}
