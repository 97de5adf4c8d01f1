/*
 * Drives the weapon shop screen from the shared Data tables, reacting to Messenger events that
 * other objects broadcast. ShowWeapons draws the grid, marking the weapon in use and showing an
 * ammo count or a lock for each weapon. ShowWeapon draws the detail panel for selectWeapon: its
 * price, its damage and fire-rate stars and its 3D preview. Button events select, buy ammo for or
 * unlock a weapon, and each of them redraws the affected parts.
 */
using UnityEngine;

/// <summary>
/// UI武器商店.
/// </summary>
public class UIWeaponStore : MonoBehaviour
{
	//商品图片
	public GameObject[] WeaponObjects;

	//子弹
	public GameObject BulletPriceShow;

	//子弹价格
	public UILabel BulletPriceText;

	//解锁
	public GameObject UnlockPriceShow;

	//解锁价格
	public UILabel UnlockPriceText;

	//选中
	public GameObject SelectedIcon;

	//伤害
	public GameObject[] DMGStars;

	//射速
	public GameObject[] FRateStars;

	//Bullets
	public UILabel[] GunBulletTexts;

	//Locks
	public GameObject[] WeaponLocks;

	//金币图片
	public UISprite CoinIcon;

	//金币
	public UILabel CoinsText;

	//挑战Boss按钮
	public UIButton lead;

	//选中的武器
	int selectWeapon;

	void Start ()
    {
		// ResponseWeaponsBtn carries the pressed button's name and UnlockGun carries a weapon
		// index.
		Messenger.AddListener("ShowWeapons", ShowWeapons);
		Messenger.AddListener("ShowWeapon", ShowWeapon);
		Messenger.AddListener("updateStoreData", UpdateStore);
		Messenger<string>.AddListener("ResponseWeaponsBtn", ButtonOnClick);
		Messenger<int>.AddListener ("UnlockGun",UnlockWeapon);
		// The panel starts on the weapon in use, so the first ShowWeapon draws that weapon.
		selectWeapon = Data.ShiYongQiang;
		UpdateStore ();
	}

	/// <summary>
	/// 显示所有枪的信息.
	/// </summary>
	public void ShowWeapons()
	{
		//显示所有武器Object
		for(int i = 0;i < WeaponObjects.Length;i++)
		{
			WeaponObjects[i].SetActive(true);
		}

		//选中武器
		if(Data.ShiYongQiang <= 11)
		{
			if (WeaponObjects[Data.ShiYongQiang] != null) 
			{
				// The selection icon sits 18 units to the right of the weapon's image.
				SelectedIcon.transform.position = WeaponObjects[Data.ShiYongQiang].transform.position + new Vector3(18, 0, 0);
			}
			SelectedIcon.SetActive(true);
		}
		else
		{
			SelectedIcon.SetActive(false);
		}

		//显示子弹和解锁
		for(int i = 0;i < 11;i++)
		{
			if(i >= 11) 
			{
				GunBulletTexts[i].gameObject.SetActive(false);
				WeaponLocks[i].SetActive(false);
				continue;
			}

			// Only indexes 0 to 10 get a label or a lock here, and owned weapons show their
			// DanHeShangXian count followed by /X.
			if(Data.YiYouQiang[i] == true) 
			{
				GunBulletTexts[i].gameObject.SetActive(true);
				GunBulletTexts[i].text = "" + Data.DanHeShangXian[i] + "/X";
				WeaponLocks[i].SetActive(false);
			}
			else
			{
                GunBulletTexts[i].gameObject.SetActive(false);
                WeaponLocks[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// 显示选中的枪.
	/// </summary>
	public void ShowWeapon()
	{
		// Indexes above 11 fall back to 1, so 12 becomes 1.
		selectWeapon = selectWeapon > 11 ? 1 : selectWeapon;

		//左上角选中图片
		if(selectWeapon >= 0 && selectWeapon <= 11) 
		{
			SelectedIcon.transform.position = WeaponObjects[selectWeapon].transform.position + new Vector3(18, 0, 0);
			SelectedIcon.SetActive(true);
		}
		else
		{
			SelectedIcon.SetActive(false);
		}

        //显示子弹价格或者解锁价格
		if (Data.YiYouQiang [selectWeapon])
		{
			//显示子弹价格
			UnlockPriceShow.SetActive(false);
			UnlockPriceText.gameObject.SetActive(false);
            BulletPriceShow.SetActive(true);
            BulletPriceText.gameObject.SetActive(true);
            // The shown ammo price is ten times ZidanJiage, so a value of 15 displays 150.
            BulletPriceText.text = "" + Data.ZidanJiage[selectWeapon] * 10;
		}else
		{
			//显示解锁价格
			BulletPriceShow.SetActive(false);
			BulletPriceText.gameObject.SetActive(false);
            UnlockPriceShow.SetActive(true);
            UnlockPriceText.gameObject.SetActive(true);
            if (selectWeapon == 0)
            {
                // Weapon 0 is unlocked through a rewarded ad instead of coins, so it shows FREE
                // with a different icon sprite.
                UnlockPriceText.text = "FREE";
                CoinIcon.spriteName = "60005";
            }
            else
            {
                CoinIcon.spriteName = "jinbi";
                UnlockPriceText.text = "" + Data.QiangJiage[selectWeapon];
            }
		}

		// There are five star slots for each stat, so a rating of 3 lights stars 0 to 2 and hides
		// stars 3 and 4.
		for(int i = 0;i < 5;i++)
		{
			if(i < Data.ShangHaiPinJi[selectWeapon]) 
			{
				DMGStars[i].SetActive(true);
			}
			else
			{
				DMGStars[i].SetActive(false);
			}

			if(i < Data.SheSuPinJi[selectWeapon]) 
			{
				FRateStars[i].SetActive(true);
			}
			else
			{
				FRateStars[i].SetActive(false);
			}
		}

		// After the clamp above, only index 11 is mapped to gun 0 for the 3D preview.
		Show3dGunsCtrl.instance.ShowGunById(selectWeapon > 10 ? 0 : selectWeapon);
	}

	/// <summary>
	/// 更新商店信息.
	/// </summary>
	public void UpdateStore()
	{
		CoinsText.text = "" + Data.JinBiShu;
	}

	/// <summary>
	/// 按钮点击事件.
	/// </summary>
	/// <param name="btnname">btnname.</param>
	public void ButtonOnClick(string btnname)
	{
		if (btnname.StartsWith ("WeaponW")) 
		{
			// Button names are one-based, so WeaponW3 parses to 3 and selects index 2.
			int weaponReplace = int.Parse (btnname.Replace ("WeaponW", string.Empty));

			selectWeapon = weaponReplace - 1;

			// An unowned weapon is only previewed. An owned one becomes the weapon in use and is
			// saved, with indexes 9 and 10 going through BaoCunDangQianJujiQiang and the rest
			// through BaoCunDangQianJiQiang.
			if (Data.YiYouQiang [selectWeapon] == true) 
			{
				Data.ShiYongQiang = selectWeapon;

				if(Data.ShiYongQiang <= 10 && Data.ShiYongQiang >= 9)
				{
					Data.BaoCunDangQianJujiQiang(Data.ShiYongQiang);
				}
                else
				{
					Data.BaoCunDangQianJiQiang(Data.ShiYongQiang);
				}
			}
			ShowWeapon ();
		} 
		else if ("BuyBullet".Equals(btnname)) 
		{
			// A nonzero result from GouMai counts as a successful purchase, after which ammo
			// capacity grows by 10 and both labels are refreshed.
			if(Data.GouMai("10",Data.ZidanJiage[selectWeapon]) != 0) 
			{
				Data.BaoCunZiDanJia(selectWeapon,Data.DanHeShangXian[selectWeapon] + 10);
				GunBulletTexts[selectWeapon].text = "" + Data.DanHeShangXian[selectWeapon] + "/X";

				CoinsText.text = "" + Data.JinBiShu;
			}
		} 
		else if ("UnlockBtn".Equals(btnname)) 
		{
            if (selectWeapon == 0)
            {
                // Weapon 0 requests rewarded ad 5 instead of charging coins.
                RiseSdk.Instance.ShowRewardAd(5);
            }
            else if (Data.GouMai("1", Data.QiangJiage[selectWeapon]) != 0)
			{
				UnlockWeapon(selectWeapon);
            }
        }
	}

    /// <summary>
    /// 解锁武器.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void UnlockWeapon(int id)
    {
        // This method is also reached through the UnlockGun message. It makes id the weapon in use
        // but leaves selectWeapon unchanged, so ShowWeapon still draws the earlier selection.
        Data.BaoCunYiyouQiang(id,true);
        CoinsText.text = "" + Data.JinBiShu;
        Data.ShiYongQiang = id;
        ShowWeapons();
        ShowWeapon();
        
    } 
}
