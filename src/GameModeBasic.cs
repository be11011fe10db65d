/*
 * Abstract base component that holds a mode's level, balls left, score and time left, with getters
 * and add-only updates.
 */
using UnityEngine;


public abstract class GameModeBasic : MonoBehaviour {

	public int currLevel = 1;
	public int ballLeft;
	public int score;
	public int currTimeLeft;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Adds rather than sets: 30 plus 5 gives 35, and a negative value takes time away.
	/// </summary>
	public void SetTimeLeft(int value)
	{
		currTimeLeft += value;
	}

	public int GetScore(){
		return score;
	}

	public int GetCurrLevel(){
		return currLevel;
	}

	public int GetBallLeft(){
		return ballLeft;
	}

	public int GetTimeLeft(){
		return currTimeLeft;
	}

	public void AddLevel(int value){
		currLevel += value;
	}
}
