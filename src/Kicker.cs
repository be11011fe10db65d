using UnityEngine;

public class Kicker : MonoBehaviour {

	// Use this for initialization
	private SoundManager sm;
	
	
	void Start () {
		sm = GameObject.Find("sfxManager").GetComponent<SoundManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Plays the block sound whenever this touches anything tagged "keeper".
	/// </summary>
	void OnCollisionEnter( Collision other ) {
		if (other.gameObject.tag == "keeper") {
			sm.PlaySfx("blocks");
		}
	}
}
