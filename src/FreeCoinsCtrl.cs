/*
 * Gates a free-coin reward behind a cooldown whose end time is persisted as a string in
 * PlayerPrefs. Each frame the label shows nothing in green once the cooldown is over, or the
 * remaining time in red. A click plays a rewarded ad only when the cooldown is over, and
 * FreeSuccess then restarts the cooldown, adds 300 coins and broadcasts updateStoreData.
 */
using UnityEngine;
using System;

public class FreeCoinsCtrl : MonoBehaviour {

	public UILabel FreeShow;
	DateTime nextWatchDateTime;
	// 持久化CD
	public string CollingDownTag = "FreeCD";

	// CD时间
	public int CollingDownTime = 24;

	//当前CD秒
	int CDSecends = 10;

	public static FreeCoinsCtrl instance;

	// Use this for initialization
	void Start () {
		// With nothing saved, the default is the current time, so the cooldown counts as over once
		// the clock passes it.
		nextWatchDateTime = DateTime.Parse (PlayerPrefs.GetString (CollingDownTag, System.DateTime.Now.ToString ()));

		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if (IsCoolingDownOver ()) {
			FreeShow.color = Color.green;
			FreeShow.text = string.Empty;
		} else {
			FreeShow.color = Color.red;
			FreeShow.text = GetCoolingDownTime ();
		}
	}

	public void OnFreeBtnClick()
	{
		if (IsCoolingDownOver ()) {
			instance = this;
			RiseSdk.Instance.ShowRewardAd(0);
		}
	}

	public void FreeSuccess()
	{
		SetLastWatchTime ();
		Data.BaoCunJinbiShu (Data.JinBiShu + 300);
		Messenger.Broadcast ("updateStoreData");
	}

	// 设置最后一次播放时间
	public void SetLastWatchTime()
	{
		// CollingDownTime counts seconds, so the default 24 means a 24-second wait.
		nextWatchDateTime = System.DateTime.Now.AddSeconds(CollingDownTime);
		PlayerPrefs.SetString(CollingDownTag,nextWatchDateTime.ToString());
	}

	// 判断CD是否到了
	public bool IsCoolingDownOver()
	{
		// Equal times still count as cooling down because only a strictly later time ends it.
		if (DateTime.Compare(DateTime.Now, nextWatchDateTime) > 0)
		{
			return true;
		}
		return false;
	}

	// 获取时间
	public string GetCoolingDownTime()
	{
		TimeSpan dis = nextWatchDateTime - DateTime.Now;
		// Days are dropped, so 1 day and 2 hours left shows 02:00:00.
		return string.Format("{0:D2}:{1:D2}:{2:D2}",dis.Hours,dis.Minutes,dis.Seconds);
	}
}
