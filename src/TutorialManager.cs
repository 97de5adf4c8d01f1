using UnityEngine;

/// <summary>
/// 教程：当前步骤保存在 PlayerPrefs 的 TUTORIAL
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static int TutorialIndex = PlayerPrefs.GetInt("TUTORIAL", 0);
}
