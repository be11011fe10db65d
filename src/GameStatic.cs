/*
 * Shared constants for game modes, chances, timings, limits, leaderboard ids, scene names and
 * tournament scoring.
 */
using UnityEngine;

public static class GameStatic {

	/// <summary>
	/// Timed, wall and tournament use the same numbers 1 to 3 as GameManager's mode constants.
	/// </summary>
	public const int MODE_TIMED = 1;
	public const int MODE_WALL = 2;
	public const int MODE_TOUR = 3;
	public const int MODE_ONESHOT = 4;
	/// <summary>
	/// RaceManager writes this into GameManager.currMode when the opponent finishes during a wait.
	/// </summary>
	public const int MODE_OVER = 6;
	public const int MODE_BREAKPASS = 7;

	public static float[] MULTIPLE_CHANCE = new float[]{40f ,25f };
	public static float TIME_BONUS_CHANCE = 0.3f;

	public static string MISS_STR = "MISS";
	public static string QUIT_CONFIRM_TXT = "Quit Game?";
	
	public static float TRAIL_DELAY = 0.6f;

	public static int TIME_MAX = 60;
	public static int TOUR_ROUND_MAX = 30;
	public static int BALL_MAX = 12;

	public static float MULTI_PAD_ROTATE_SPEED = 0.2f;	
	public static float NEW_ROUND_DELAY = 1f;
	public static float HEIGHT_LIMIT = 40f;
	public static float WALL_REACT_DISTANCE = 10f;


	public static float TARGET_ALPHA = 0.5f;
	public static int TIME_BONUS = 5;

	public static int WALL_PLAYER_MAX = 5;

	public static string BOARD_TIMED	= "YOUR_LEADERBOARD_ID_TIMED";
	public static string BOARD_WALL		= "YOUR_LEADERBOARD_ID_WALL";
	public static string BOARD_TOUR		= "YOUR_LEADERBOARD_ID_TOUR";
	public static string BOARD_ONESHOT	= "YOUR_LEADERBOARD_ID_ONESHOT";

	public static int POPUP_COUNT = 3;

	public static string INTRO_UI = "Interfaces";
	public static string GAME_MAIN = "Main";

	public static int LV_BASE_EXP = 350;

	public static float MENU_SUM_PAUSE_OFFSET_Y = 48f;
	public static float WALL_PLAYER_GAP = 4f;

	//for tournament
	public static int TOUR_BASE_SCORE = 300;
	public static int TOUR_GROWTH = 50;

}
