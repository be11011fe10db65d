using UnityEngine;

public class Sfx : MonoBehaviour {
	public AudioSource blocks;
	public AudioSource miss;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
