using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	public int baseScore = 10;
	public int baseTimePlus = 3;
	public Time timeCountDown;
	private int totalScore;
	// Use this for initialization
	void Start () {
		totalScore = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void addScore(int score) {
		totalScore += score;
	}
	
	public void reset() {
	}
}
