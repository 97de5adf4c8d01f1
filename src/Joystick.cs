using UnityEngine;

/// <summary>
/// 摇杆（在摇杆的GUITexture上）
/// </summary>
public class Joystick : MonoBehaviour
{
	/// <summary> 摇杆中心 </summary>
	Rect center;

	/// <summary> 以当前位置为中心 </summary>
	public void JoystickAdjust()
	{
		center = GetComponent<GUITexture>().pixelInset;
	}

	/// <summary> 摇杆回到中心 </summary>
	public void ResetJoystick()
	{
		GetComponent<GUITexture>().pixelInset = center;
	}
}
