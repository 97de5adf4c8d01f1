using UnityEngine;

/// <summary>
/// 按关卡生成敌人
/// </summary>
public class EnemyManager : MonoBehaviour
{
	public static EnemyManager instance;
	/// <summary> 本局生成的敌人数 </summary>
	public static int EnemyNumbers;

	public GameObject EnemyPrefab;
	/// <summary> 出生点 </summary>
	public Transform[] SpawnPoints;

	void Awake()
	{
		instance = this;
	}

	/// <summary> 在出生点生成当前关卡的 EnemyNums 个敌人 </summary>
	public void CreateEnemy()
	{
		GameLevelData levelData = UIMenuBase._instance.gameLevelDates[UIMenuBase.CurrentSelectLevel - 1];
		for (int i = 0; i < levelData.EnemyNums; i++)
		{
			Transform point = SpawnPoints[i % SpawnPoints.Length];
			Instantiate(EnemyPrefab, point.position, point.rotation);
			EnemyNumbers++;
		}
	}
}
