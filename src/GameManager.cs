/*
 * Holds the current and previous game mode in a singleton created on first request, and keeps one
 * high score per mode in PlayerPrefs.
 */
using UnityEngine;

public class GameManager 
{
	public static GameManager instance;

	public const int UI = 9;
	public const int PRACTISE = 0;
	public const int TIMED = 1;
	public const int WALL = 2;
	public const int TOURNAMENT = 3;
	public const int INVITES = 4;
	public const int PAUSE = 5;
	public const int SUMMARY = 6;

	public const int ROUND_UP = 7;
	public const int WAITING = 8;
	/// <summary>
	/// -1 means no mode has been set yet.
	/// </summary>
	public int currMode = -1;
	public int lastMode = -1;

	private UIPanel mode_panel;
	private UIButton btnplay;
	private UISprite intro_bg;


	public static GameManager GetInstance()
	{
		if( instance == null )
		{
			instance = new GameManager();
		}
		return instance;
	}

	/// <summary>
	/// Stores under the mode number plus "_hiscore", so mode 1 uses "1_hiscore". A stored 80 with
	/// value 95 saves and returns 95, while a tie keeps and returns the stored score.
	/// </summary>
	public static int HiScore(int value, int mode){

		int score = value;
		int hiscore = PlayerPrefs.GetInt(mode + "_hiscore");

		if(hiscore < score){
			PlayerPrefs.SetInt(mode+ "_hiscore", score);
			return score;
		}else{
			return hiscore;
		}


	}

	public static void  PlaySound(string sfxName){
	}
}
