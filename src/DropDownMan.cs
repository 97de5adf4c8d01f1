using UnityEngine;

/// <summary>
/// 跳伞的玩家
/// </summary>
public class DropDownMan : MonoBehaviour
{
	/// <summary> 摄像机位置 </summary>
	public Transform cameraPoint;
}
