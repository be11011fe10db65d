/*
 * Shows a shot result on a child label and colours it by the text and the game mode. The label's
 * starting colour is saved in init so timed mode can put it back.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour {
	UILabel label;

	public bool triggerd;

	Color startColor;
	/// <summary>
	/// The green used for hits outside timed mode.
	/// </summary>
	Color greenColor = new Color (0,1,20f/255f);
	// Use this for initialization
	void Start () {
		init ();
	}

	public string Text
	{
		get {return label.text;}
		set {label.text = value;}
	}

	void init ()
	{
		label = gameObject.GetComponentInChildren<UILabel>();
		startColor = label.gameObject.GetComponent<UIWidget>().color;
		reset ();
	}
	// Update is called once per frame
	void Update () {

	}

	public void showScore (string str)
	{
		label.text   = str;
		// "MISS" is always red. Other text keeps the label's starting colour in timed mode and is
		// green in every other mode.
		if (str == "MISS")
		{
			label.gameObject.GetComponent<UIWidget>().color = Color.red;
		}else if (GameManager.GetInstance().currMode == GameStatic.MODE_TIMED) {
			label.gameObject.GetComponent<UIWidget>().color = startColor;
		}
		else
		{
			label.gameObject.GetComponent<UIWidget>().color = greenColor;
		}
	}

	public void reset ()
	{
		label.text = string.Empty;
	}
}
