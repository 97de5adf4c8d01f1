/*
 * Drives the weapon store by broadcasting button names on "ResponseWeaponsBtn", starting a fresh
 * scene in each test, then reads Data statics, PlayerPrefs and which UI objects are active. Button
 * numbers are one-based, while Data indexes are zero-based: WeaponW4 maps to index 3 and WeaponW10
 * to index 9.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// The store's listener takes a single string, so this must stay Messenger&lt;string&gt; or the
	/// broadcast throws BroadcastException.
	/// </summary>
	static void Click(string button)
	{
		Messenger<string>.Broadcast("ResponseWeaponsBtn", button);
	}

	static bool Shown(string name)
	{
		// GameObject.Find returns only active objects, so false means hidden or absent.
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void ShowWeaponsMarksLocksBoxesAndTheWeaponInUse()
	{
		Scene.Start();

		Messenger.Broadcast("ShowWeapons");

		Assert.True(Shown("Lock1"));
		Assert.False(Shown("Bullets1"));
		Assert.False(Shown("Lock2"));
		Assert.Equal("3/X", Scene.Text("Bullets2"));
		// The selected icon sits 18 units right of the in-use weapon's button; comparing ToString
		// output tolerates tiny float differences.
		Assert.Equal((GameObject.Find("WeaponW2").transform.position + new Vector3(18, 0, 0)).ToString(), GameObject.Find("SelectedIcon").transform.position.ToString());
	}

	[Fact]
	public void SelectingALockedWeaponOnlyShowsIt()
	{
		Scene.Start();

		// A locked weapon is shown but not equipped, so Data.ShiYongQiang stays 1.
		Click("WeaponW4");

		Assert.Equal(1, Data.ShiYongQiang);
		Assert.Equal("800", Scene.Text("UnlockPriceText"));
		Assert.Equal("jinbi", GameObject.Find("CoinIcon").GetComponent<UISprite>().spriteName);
		Assert.False(Shown("BulletPriceShow"));
		Assert.True(Shown("DMGStar2"));
		Assert.False(Shown("DMGStar3"));
		Assert.True(Shown("FRateStar3"));
		Assert.False(Shown("FRateStar4"));
		Assert.True(Shown("Gun3d3"));
		Assert.False(Shown("Gun3d1"));

		Click("WeaponW1");
		Assert.Equal("FREE", Scene.Text("UnlockPriceText"));
		Assert.Equal("60005", GameObject.Find("CoinIcon").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void SelectingAnOwnedWeaponEquipsAndSavesIt()
	{
		Scene.Start();
		Data.BaoCunYiyouQiang(9, true);

		Click("WeaponW10");
		Assert.Equal(9, Data.ShiYongQiang);
		Assert.Equal(9, PlayerPrefs.GetInt("DangQianJuJiQiang"));
		Assert.Equal("120", Scene.Text("BulletPriceText"));
		Assert.False(Shown("UnlockPriceShow"));

		// Each slot is saved under its own key, so equipping index 1 leaves the index 9 choice
		// stored.
		Click("WeaponW2");
		Assert.Equal(1, PlayerPrefs.GetInt("DangQianJiQiang"));
		Assert.Equal(9, Data.DangQianJuJiQiang);
	}

	[Fact]
	public void BuyingBulletsTakesCoinsOnlyWhenTheyCover()
	{
		Scene.Start();
		Click("WeaponW2");

		Click("BuyBullet");
		Assert.Equal("450", Scene.Text("CoinsText"));
		// One purchase raises the count from 3 to 13.
		Assert.Equal("13/X", Scene.Text("Bullets2"));

		Data.BaoCunJinbiShu(49);
		// With 49 coins the purchase is refused; reloading with DuQu still gives 13, which shows
		// the first purchase was saved.
		Click("BuyBullet");
		Assert.Equal(49, Data.JinBiShu);
		Assert.Equal(13, Data.DanHeShangXian[1]);

		Data.DuQu();
		Assert.Equal(13, Data.DanHeShangXian[1]);
	}

	[Fact]
	public void UnlockingWithCoinsOrThroughTheRewardAd()
	{
		Scene.Start();
		Data.BaoCunJinbiShu(1000);

		Click("WeaponW4");
		Click("UnlockBtn");
		// 1000 minus the shown price of 800 leaves 200, and the unlocked weapon is equipped at
		// once.
		Assert.Equal(200, Data.JinBiShu);
		Assert.True(Data.YiYouQiang[3]);
		Assert.Equal(3, Data.ShiYongQiang);
		Assert.False(Shown("Lock4"));
		Assert.True(Shown("BulletPriceShow"));

		Click("WeaponW5");
		Click("UnlockBtn");
		Assert.False(Data.YiYouQiang[4]);
		Assert.Equal(200, Data.JinBiShu);

		Click("WeaponW1");
		// A weapon shown as "FREE" unlocks without coins and saves YiYouQiang0.
		Click("UnlockBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("YiYouQiang0"));
		Assert.Equal(0, Data.ShiYongQiang);
		Assert.Equal(200, Data.JinBiShu);
	}

	[Fact]
	public void FreeCoinsThenACooldown()
	{
		Scene.Start();
		FreeCoinsCtrl free = FreeCoinsCtrl.instance;
		UILabel label = GameObject.Find("FreeShow").GetComponent<UILabel>();
		Assert.Equal(Color.green, label.color);
		Assert.Equal("", label.text);

		free.OnFreeBtnClick();
		Host.Step();
		Assert.Equal("800", Scene.Text("CoinsText"));
		Assert.Equal(Color.red, label.color);
		// The countdown reads 23 or 24 seconds depending on how the step fell; a second click
		// during it adds nothing.
		Assert.Matches(new Regex("^00:00:2[34]$"), label.text);

		free.OnFreeBtnClick();
		Assert.Equal(800, Data.JinBiShu);
	}
}
