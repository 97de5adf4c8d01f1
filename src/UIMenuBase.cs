using UnityEngine;

/// <summary>
/// 选关菜单
/// </summary>
public class UIMenuBase : MonoBehaviour
{
	public static UIMenuBase _instance;
	/// <summary> 选中的关卡，从1开始 </summary>
	public static int CurrentSelectLevel = 1;

	public GameLevelData[] gameLevelDates;
	public ChallangeModel challangeModel;

	void Awake()
	{
		_instance = this;
	}

	/// <summary> 关卡按钮：选关后开始游戏 </summary>
	public void OnLevelBtnClick(int level)
	{
		CurrentSelectLevel = level;
		Data.YouxiZhuangTai = Data.GState.GAME_PLAY;
		Messenger.Broadcast("startGame");
	}
}

/// <summary> 挑战模式：每波杀敌数 </summary>
[System.Serializable]
public class ChallangeModel
{
	public int[] EveryWaveEnemyNums;
}
