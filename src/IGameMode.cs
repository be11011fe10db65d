using UnityEngine;

public interface IGameMode {

	// 进球，value表示得分
	void onGoal(int value); // 球进了,player get how much score

	void onMiss();  // 本次打球失误, should change the strategy

	void reset(); // 复位球、摄像机

	void gameInit();  // 游戏初始化

	void gameEnd();  // 游戏结束

	void newShot();  // 新的射门

	int GetScore();

	/// <summary>
	/// Balls left and time left are reported as whole numbers.
	/// </summary>
	int GetBallLeft();

	int GetTimeLeft();
	// 当前级别
	int GetCurrLevel();
	// 当前时间
	void SetTimeLeft(int value);

	// 当前级别增加1
	void AddLevel(int value);
}
