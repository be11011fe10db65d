// Plain stand-in for the NGUI interface kit: NGUITools, only the members the scripts use.
using UnityEngine;

public static class NGUITools {

	/// <summary>
	/// Turns the object on or off; a missing object is ignored.
	/// </summary>
	public static void SetActive(GameObject go, bool state) {
		if (go) {
			go.SetActive(state);
		}
	}
}
