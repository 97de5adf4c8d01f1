/*
 * Shows one 3D gun at a time: ShowGunById activates only Guns[id], so an id outside the array
 * hides them all.
 */
using UnityEngine;

/// <summary>
/// 商店里的3D武器模型
/// </summary>
public class Show3dGunsCtrl : MonoBehaviour
{
	public static Show3dGunsCtrl instance;
	public GameObject[] Guns;

	void Awake()
	{
		instance = this;
	}

	/// <summary> 只显示这把武器的模型 </summary>
	public void ShowGunById(int id)
	{
		for (int i = 0; i < Guns.Length; i++)
		{
			Guns[i].SetActive(i == id);
		}
	}
}
