// Stand-in for the RiseSdk ad kit, not the kit. There is no ad network: the banner is only a flag,
// and a reward ad counts as watched at once.
public class RiseSdk
{
	public static readonly RiseSdk Instance = new RiseSdk();

	/// <summary>Raised with (success, rewardId) when a reward ad ends.</summary>
	public static event System.Action<bool, int> OnRewardAdEvent;

	public bool IsBannerShown = true;

	public void CloseBanner() { IsBannerShown = false; }

	public void ShowRewardAd(int rewardId)
	{
		if (OnRewardAdEvent != null) OnRewardAdEvent(true, rewardId);
	}

	internal static void Clear()
	{
		OnRewardAdEvent = null;
		Instance.IsBannerShown = true;
	}
}
