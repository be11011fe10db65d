/*
 * Shows a two-step swipe tutorial with a finger animation and caption, and skips it once the
 * hasGuided preference is 1. Each tap or click moves to the next step, and after the last one the
 * guide records itself as seen, restores Time.timeScale to 1 and destroys itself.
 */
using UnityEngine;

public class PlayGuide : MonoBehaviour {
	private UISprite finger;
	private UILabel text;
	private int idx;
	public string [] content;
	public string [] anim;

	// Use this for initialization
	void Start () {
	}
	public void checkActive() {
		if (GuideChecked()) {
			exitGuide();
			return;
		}

		gameObject.SetActive(true);
		// content and anim are parallel arrays, so the same idx selects each step's caption and
		// its animation.
		content = new string[2] {
			"Swipe you finger up to make a direct shot",
			"You can give curve by moving your finger until the ball reaches the goal"
		};
		anim = new string[2] {
			"swipe",
			"swipeSwipe"
		};
		finger = transform.FindChild("Finger").GetComponent<UISprite>();
		text = transform.FindChild("Canvas/Label").GetComponent<UILabel>();
		text.text = content[idx];
		finger.animation.Play(anim[idx]);
	}
	public bool GuideChecked() {
		// PlayerPrefs.GetInt returns 0 for a missing key, so the guide shows on first run.
		if (PlayerPrefs.GetInt("hasGuided") == 1) return true;
		return false;
	}
	public void OnNext() {
		idx++;
		// With two steps, the second OnNext makes idx 2, which is past the end, so the guide
		// exits.
		if (idx > content.Length -1) {
			exitGuide();
			return;
		}
		text.text = content[idx];
		finger.animation.Play(anim[idx]);
		gameObject.SetActive(false);
	}
	void exitGuide() {
		if (!GuideChecked()) {
			PlayerPrefs.SetInt("hasGuided",1);	
		}
		gameObject.SetActive(false);
		Time.timeScale = 1.0f;
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
		// Android advances on the end of the first touch and the Windows editor on a left mouse
		// release; other platforms never advance.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.touches.Length == 0) return;
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				OnNext();
			}
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor) {
			if (Input.GetMouseButtonUp(0)) {
				OnNext();
			}
		}
		
	}
}
