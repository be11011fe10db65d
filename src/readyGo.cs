/*
 * Runs the ready-go countdown. reset restarts the "readyGo" animation on the child label, and
 * Update plays a sound each time the label text changes. When the animation stops, endPlay clears
 * the label and sets initDone.
 */
using UnityEngine;

public class readyGo : MonoBehaviour {

	UILabel label;
	string lastNum = string.Empty;

	SoundManager sm;
	// Use this for initialization
	public bool initDone;
	void Start () {
		if (!label) label = gameObject.GetComponentInChildren<UILabel>();
		sm = GameObject.Find ("sfxManager").GetComponent<SoundManager>();	
	}
	
	// Update is called once per frame
	void Update () {

		if (!label)return;

		// Once the animation stops, endPlay runs again every frame and keeps the label empty.
		if (!label.animation.IsPlaying ("readyGo"))
		{
			endPlay ();
		}

		// lastNum makes each countdown text play its sound only once. "GO" plays the long sound
		// and any other text plays the short one.
		if (label.text != string.Empty && label.text != lastNum)
		{
			if (label.text  == "GO")
			{
				whisp(true);
			}
			else
			{
				whisp(false);
			}
			lastNum = label.text;
		}
	}
	
	void whisp (bool isLong = false)
	{
		if (isLong) sm.PlaySfx("whisp_long");
		else sm.PlaySfx("whisp_short");
	}

	public void reset ()
	{
		// The label is looked up here too, so reset works even if it runs before Start.
		if (!label)label = gameObject.GetComponentInChildren<UILabel>();
		label.animation.Stop ();
		label.text = "3";
		label.animation.enabled = true;
		label.animation.Play ("readyGo");
		initDone = false;
		lastNum = string.Empty;
	}

	void endPlay ()
	{
		initDone = true;
		label.text = string.Empty;
		label.animation.enabled = false;
		label.animation.Stop ();
	}
}
