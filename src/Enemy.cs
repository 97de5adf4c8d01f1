using UnityEngine;

/// <summary>
/// 敌人（tag Gangsters）和医疗兵（tag Medical）
/// </summary>
public class Enemy : MonoBehaviour
{
	public static int[] Datas = new int[10];
	public static int MinEnemy;
	public static bool ForAd;

	public void ApplyDamage(bool isHeadShot)
	{
		ApplyDamage();
	}

	/// <summary> 死亡：改为尸体并增加总杀敌数 </summary>
	public void ApplyDamage()
	{
		tag = "GangstersDeath";
		Data.ZengJiaZongJiShaShu(1);
	}
}
