/*
 * Static level tables: tour target scores, wall counts, and the experience cap that
 * Main.updateLevel compares with the score before adding a level.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	private int currLevel;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Level 1 returns TOUR_BASE_SCORE, levels 2–3 add 350 per level past 1, and from level 4 the
	/// target is 1000 plus 500 per level past 3, so level 5 needs 2000.
	/// </summary>
	public static int getTourTarget(int level) {
		int target = GameStatic.TOUR_BASE_SCORE;
		
		if (level == 1)
			return target;
		
		if (level <= 3)
			target = GameStatic.TOUR_BASE_SCORE + 350 * (level - 1);
		else {
			target = 1000 + 500 * (level - 3);
		}
			
		return target;
	}
	
	public static int getNormalWallNum(int level) {
		int num = 0;
		if (level <= 2) {
			num = 0;
		} else if (level <= 4) {
			if (Random.value <= 0.3f) 
				num = 1;
		} else if (level <= 7) {
			if (Random.value <= 0.35f)
				num = 2;
		} else {	
			if (Random.value <= 0.4f)
				num = 3;
		}
		return num;
	}
	
	public static int getWallNum(int level) {
		int num = 0;
		
		if (level <= 2) {
			 num = 1;
		} else if (level <= 4) {
			num = 2;
		} else if (level <= 7) {
			num = 3;
		} else {
			num = 4;
		}
		
		return num;
	}
	
	public static int[] parseLevel(int score, int currLevel) {
		int[] progress = new int[2];
		
		int Cap = 0;
		
		// Cap sums i*LV_BASE_EXP for i up to currLevel, so level 2 gives 3*LV_BASE_EXP;
		// progress[0] is the score still missing and drops to 0 or below once the cap is met.
		for (int i = 0;i <= currLevel; i++) {
			Cap += i * GameStatic.LV_BASE_EXP;
		}
		
		progress[0] = Cap - score;
		progress[1] = Cap;
		
		return progress;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
