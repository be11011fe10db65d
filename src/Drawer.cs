using UnityEngine;

/// <summary>
/// Only records its start position; it has no per-frame behaviour.
/// </summary>
public class Drawer : MonoBehaviour {
	private Camera cam;
	private bool zj;
	
	private Vector3 pt;

	// Use this for initialization
	void Start () {
		pt = transform.position;
		zj = false;

	}
	
	// Update is called once per frame
	void Update () {


	}
}
