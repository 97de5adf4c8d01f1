using UnityEngine;
/// <summary>/// 游戏关卡：地图，怪的数量，爆头数，时间，武器配置，是否地雷关，是否狙击关
/// </summary>
public class GameLevelData : MonoBehaviour {
	
	/// <summary>
	/// StartGame reads slot 0 as the pistol, 1 as the machine gun and 2 as the sniper rifle.
	/// </summary>
	public int[] guns; //武器配置，值为1表示该武器可用
		
	public int MapId;
	
	public int EnemyNums;
	
	public int HitHeadNums;
	
	public float Times;
	
	public bool MineLevel;

    public bool SniperLevel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
