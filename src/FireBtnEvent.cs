using UnityEngine;

/// <summary>
/// 开火按钮
/// </summary>
public class FireBtnEvent : MonoBehaviour
{
	public static bool isUserShoot;

	//NGUI 按下、松开
	void OnPress(bool isPressed)
	{
		isUserShoot = isPressed;
		Player.isPressedFire = isPressed;
	}
}
