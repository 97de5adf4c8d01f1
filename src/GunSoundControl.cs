/*
 * Keeps eight sound clips for one gun and plays two of them, by message name, through the object's
 * AudioSource. The other clips are not played in this file.
 */
using UnityEngine;

/// <summary>
/// 枪声：GunAnimation发消息时播放对应声音
/// </summary>
public class GunSoundControl : MonoBehaviour
{
	/// <summary> 枪的类型 </summary>
	public int GType;

	public AudioClip ShootAudioClip;
	public AudioClip ClipInAudioClip;
	public AudioClip ClipOutAudioClip;
	public AudioClip BoltpullAudioClip;
	public AudioClip BoltslapAudioClip;
	public AudioClip ReadyAudioClip;
	public AudioClip InsertShellAudioClip;
	public AudioClip DeployAudioClip;

	//拉枪栓
	void BoltpullSound()
	{
		audio.PlayOneShot(BoltpullAudioClip);
	}

	//插入子弹
	void InsertshellSound()
	{
		audio.PlayOneShot(InsertShellAudioClip);
	}
}
