// Plain stand-in for the NGUI interface kit: UIEventListener, click forwarding only.
using UnityEngine;

public class UIEventListener : MonoBehaviour {

	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>
	/// Returns the listener on the object, adding one if it has none.
	/// </summary>
	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (!listener) {
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	// Reached through SendMessage("OnClick").
	private void OnClick() {
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}
