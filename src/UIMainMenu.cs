/*
 * Listens for reward ad results from Awake and acts only on successful ones. Reward 0 calls
 * FreeCoinsCtrl.instance.FreeSuccess, reward 5 broadcasts UnlockGun for weapon 0, and any other
 * reward is ignored.
 */
using UnityEngine;

/// <summary>
/// 主菜单：接收奖励广告的结果
/// </summary>
public class UIMainMenu : MonoBehaviour
{
	public static UIMainMenu instance;
	/// <summary> 教程面板 </summary>
	public GameObject TutorialPanel;

	void Awake()
	{
		instance = this;
		RiseSdk.OnRewardAdEvent += OnRewardAdEvent;
	}

	/// <summary> 奖励0：免费金币；奖励5：解锁0号武器 </summary>
	void OnRewardAdEvent(bool success, int rewardId)
	{
		if (!success)
		{
			return;
		}
		if (rewardId == 0)
		{
			FreeCoinsCtrl.instance.FreeSuccess();
		}
		else if (rewardId == 5)
		{
			Messenger<int>.Broadcast("UnlockGun", 0);
		}
	}
}
