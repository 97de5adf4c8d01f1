using UnityEngine;

/// <summary>
/// 复活
/// </summary>
public class ShowRevive : MonoBehaviour
{
	/// <summary> 本局复活次数 </summary>
	public static int ReviveTimes;
}
