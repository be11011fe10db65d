using UnityEngine;

public class Positioner : MonoBehaviour
{
	public Vector3 pos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseUp() {
	}
}
