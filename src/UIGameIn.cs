/*
 * Runs the in-game HUD. A level timer broadcasts FailLevel once TimeCount reaches the current
 * level's Times. A message label is shown for a given number of seconds, and a rank label is
 * picked from total kills. Awake sets the static instance, and the message listeners are added in
 * Start.
 */
using UnityEngine;

/// <summary>
/// 游戏中界面：关卡计时、提示消息、军衔
/// </summary>
public class UIGameIn : MonoBehaviour
{
	public static UIGameIn instance;
	public static bool isDesmantle;
	/// <summary> 自动开火 </summary>
	public static bool isAutoShoot;

	/// <summary> 关卡计时，isTiming 为真时计时 </summary>
	public float TimeCount;
	public bool isTiming;

	public GameObject MiniMap;
	public GameObject HeadShot;
	public GameObject addone;
	public GameObject ReloadBtn;
	public UILabel UserHeadShot;
	public UIButton jumpBtn;

	/// <summary> 提示消息 </summary>
	public UILabel MsgLabel;
	/// <summary> 军衔：杀敌数达到 RankKills[n] 显示 RankNames[n] </summary>
	public UILabel RankLabel;
	public int[] RankKills;
	public string[] RankNames;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Messenger<string, int>.AddListener("PopMsg", PopMsg);
		Messenger<string>.AddListener("showMsg", ShowMsg);
	}

	void Update()
	{
		if (!isTiming)
		{
			return;
		}
		TimeCount += Time.deltaTime;
		//时间到，关卡失败
		if (TimeCount >= UIMenuBase._instance.gameLevelDates[UIMenuBase.CurrentSelectLevel - 1].Times)
		{
			// The timer stops before the broadcast so that FailLevel is sent only once; for level
			// 1 that happens when TimeCount first reaches 60.
			isTiming = false;
			Messenger.Broadcast("FailLevel");
		}
	}

	/// <summary> 显示消息，seconds 秒后隐藏 </summary>
	void PopMsg(string text, int seconds)
	{
		MsgLabel.text = text;
		MsgLabel.gameObject.SetActive(true);
		Invoke("HideMsg", seconds);
	}

	void ShowMsg(string text)
	{
		PopMsg(text, 2);
	}

	void HideMsg()
	{
		MsgLabel.gameObject.SetActive(false);
	}

	/// <summary> 判断军衔 </summary>
	public void InitRank()
	{
		int rank = 0;
		// Every threshold is scanned and the last one reached is kept, so RankKills must be in
		// ascending order. When none is reached, the rank stays at 0.
		for (int n = 0; n < RankKills.Length; n++)
		{
			if (Data.ZongShaRenShu >= RankKills[n])
			{
				rank = n;
			}
		}
		RankLabel.text = RankNames[rank];
	}
}
