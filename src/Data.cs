/*
 * Holds the saved game in static fields, with the per-weapon arrays indexed by weapon number and
 * 13 entries each. DuQu fills every field. It reads coins, box counts, owned weapons, current guns
 * and total kills from PlayerPrefs, and uses defaults where nothing is saved. It runs from the
 * static constructor and again whenever it is called. The BaoCun methods and ZengJiaZongJiShaShu
 * change a field and write the matching PlayerPrefs key straight away.
 */
using UnityEngine;

/// <summary>
/// 游戏存档：金币、武器、子弹等。BaoCun开头的方法通过PlayerPrefs保存
/// 武器序号 0-11 为商店武器（2、9、10 狙击枪，11 榴弹），12 为手枪
/// </summary>
public static class Data
{
	public enum GState { GAME_MENU, GAME_PLAY }

	const int QiangShu = 13;

	/// <summary>金币数</summary>
	public static int JinBiShu;
	/// <summary>按下点、抬起点</summary>
	public static Vector2 AnXiaDian, TaiQiDian;
	/// <summary>使用中的武器</summary>
	public static int ShiYongQiang;
	/// <summary>枪里的子弹</summary>
	public static int[] QiangZiDan;
	/// <summary>一盒子弹数</summary>
	public static int[] YiheZidanShu;
	/// <summary>弹盒数</summary>
	public static int[] DanHeShangXian;
	/// <summary>已有的枪</summary>
	public static bool[] YiYouQiang;
	/// <summary>子弹价格、枪的价格</summary>
	public static int[] ZidanJiage, QiangJiage;
	/// <summary>伤害、射速星级</summary>
	public static int[] ShangHaiPinJi, SheSuPinJi;
	/// <summary>当前机枪、当前狙击枪</summary>
	public static int DangQianJiQiang, DangQianJuJiQiang;
	/// <summary>游戏模式：0 关卡</summary>
	public static int MoShi;
	public static int CustomWaveShu;
	/// <summary>总杀敌数</summary>
	public static int ZongShaRenShu;
	/// <summary>灵敏度</summary>
	public static float LingMinDu;
	public static GState YouxiZhuangTai;

	static Data()
	{
		DuQu();
	}

	/// <summary>读取存档，没有存档时用初始值</summary>
	public static void DuQu()
	{
		JinBiShu = PlayerPrefs.GetInt("JinBiShu", 500);
		AnXiaDian = TaiQiDian = Vector2.zero;
		ShiYongQiang = 1;
		YiheZidanShu = new int[] { 30, 30, 5, 30, 30, 30, 30, 30, 30, 5, 5, 1, 12 };
		// The bullets are a copy, so firing lowers QiangZiDan without changing the box size. Every
		// gun starts full, and the count in the gun is not read from PlayerPrefs.
		QiangZiDan = (int[])YiheZidanShu.Clone();
		ZidanJiage = new int[] { 5, 5, 10, 6, 6, 7, 7, 8, 8, 12, 15, 20, 2 };
		QiangJiage = new int[] { 0, 0, 600, 800, 1000, 1200, 1500, 1800, 2200, 2600, 3000, 1000, 0 };
		ShangHaiPinJi = new int[] { 2, 2, 4, 3, 3, 3, 4, 4, 4, 5, 5, 5, 1 };
		SheSuPinJi = new int[] { 4, 5, 1, 4, 4, 5, 4, 5, 5, 1, 1, 1, 3 };
		DanHeShangXian = new int[QiangShu];
		YiYouQiang = new bool[QiangShu];
		for (int i = 0; i < QiangShu; i++)
		{
			DanHeShangXian[i] = PlayerPrefs.GetInt("DanHeShangXian" + i, 3);
			// With nothing saved, weapons 1, 2 and 12 are owned. A stored value counts as owned
			// only when it is exactly 1.
			YiYouQiang[i] = PlayerPrefs.GetInt("YiYouQiang" + i, i == 1 || i == 2 || i == 12 ? 1 : 0) == 1;
		}
		DangQianJiQiang = PlayerPrefs.GetInt("DangQianJiQiang", 1);
		DangQianJuJiQiang = PlayerPrefs.GetInt("DangQianJuJiQiang", 2);
		MoShi = 0;
		CustomWaveShu = 0;
		ZongShaRenShu = PlayerPrefs.GetInt("ZongShaRenShu", 0);
		LingMinDu = 1;
		YouxiZhuangTai = GState.GAME_MENU;
	}

	public static void BaoCunJinbiShu(int n)
	{
		JinBiShu = n;
		PlayerPrefs.SetInt("JinBiShu", n);
	}

	/// <summary>保存弹盒数</summary>
	public static void BaoCunZiDanJia(int gun, int n)
	{
		DanHeShangXian[gun] = n;
		PlayerPrefs.SetInt("DanHeShangXian" + gun, n);
	}

	public static void BaoCunYiyouQiang(int gun, bool owned)
	{
		YiYouQiang[gun] = owned;
		PlayerPrefs.SetInt("YiYouQiang" + gun, owned ? 1 : 0);
	}

	public static void BaoCunDangQianJiQiang(int n)
	{
		DangQianJiQiang = n;
		PlayerPrefs.SetInt("DangQianJiQiang", n);
	}

	public static void BaoCunDangQianJujiQiang(int n)
	{
		DangQianJuJiQiang = n;
		PlayerPrefs.SetInt("DangQianJuJiQiang", n);
	}

	/// <summary>增加总杀敌数并保存</summary>
	public static void ZengJiaZongJiShaShu(int n)
	{
		ZongShaRenShu += n;
		PlayerPrefs.SetInt("ZongShaRenShu", ZongShaRenShu);
	}

	/// <summary>购买：金币够 count × price 时扣除并返回1，否则返回0</summary>
	public static int GouMai(string count, int price)
	{
		// int.Parse throws on text that is not a whole number. For example, count "2" at price 5
		// costs 10: with 500 coins it saves 490 and returns 1, and with 8 coins it returns 0 and
		// changes nothing.
		int cost = int.Parse(count) * price;
		if (JinBiShu < cost)
		{
			return 0;
		}
		BaoCunJinbiShu(JinBiShu - cost);
		return 1;
	}
}
