/*
 * Flies this object toward endPoint with the main camera attached, then hands the camera to a
 * dropped player when the flight time runs out. Update counts whole seconds since Start, shows a
 * pre-black overlay one second before flyTime, and at flyTime calls OnJumpButtonClick. That call
 * stores the plane's pose in dropPoint, and GetPlayer then places and activates the player there
 * and moves the camera onto its cameraPoint.
 */
using UnityEngine;

public class FlyPlane : MonoBehaviour {

	//飞机飞行的方向 起点和 终点
	public Transform endPoint,dropPoint;
	public Camera mainCamera; //主摄像机
	public GameObject playerObj; //player 预制体
	public GameObject player; //player的实例
	
	private DropDownMan pl;
	//黑屏
	public UISprite preBlcakImg,blackImg;
	
	public float speed; //飞机飞行速度
	public int flyTime;  //飞机飞行时间
	
	private float flyContinueTime; //开始飞行的时间
	private bool isOnJump;

	void Start () 
	{
		mainCamera.transform.SetParent(this.transform);
		transform.LookAt(endPoint);
		flyContinueTime = Time.time;
	}

	void Update () 
	{
		//飞行了的时间
		int flyCount = (int)(Time.time - flyContinueTime);
		// Translate is not scaled by Time.deltaTime, so speed is a distance per frame.
		transform.Translate(Vector3.forward * speed); //飞机飞行
		
		//完成度为1秒时
		if(flyCount < flyTime && flyCount >= flyTime - 1 && !isOnJump)
		{
			// With flyTime 5, this runs once while the elapsed time is from 4 up to just under 5
			// seconds (flyCount 4).
			isOnJump = true;
			preBlcakImg.gameObject.SetActive(true);
		}
		//完成度100%时，玩家跳出
		if(flyCount >= flyTime && isOnJump)
		{
			preBlcakImg.gameObject.SetActive(false);
			// Clearing the flag stops a repeat, since flyCount then stays at or above flyTime and
			// the first branch can no longer match either.
			isOnJump = false;
			OnJumpButtonClick(); //玩家跳伞
		}
	}
	
	/// <summary>
	/// 玩家开始跳
	/// </summary>
	public void OnJumpButtonClick()
	{
		// dropPoint keeps the plane's pose at the jump so that GetPlayer can place the player
		// there.
		dropPoint.transform.position = transform.position;
		dropPoint.transform.rotation = transform.rotation;
		
		blackImg.gameObject.SetActive(true);
		
		GetPlayer();
	}

	/// <summary>
	/// 获取玩家.
	/// </summary>
	public void GetPlayer()
	{
		player.transform.position = dropPoint.transform.position;
		player.transform.rotation = dropPoint.transform.rotation;
		
		player.SetActive(true);
		pl = player.GetComponent<DropDownMan>();
		
		// Reparenting makes the camera follow the player instead of the plane.
		mainCamera.transform.SetParent(player.transform);
		mainCamera.transform.position = pl.cameraPoint.position; //将摄像机放置到 玩家的跳跃点
		mainCamera.transform.rotation = pl.cameraPoint.rotation; //将摄像机的方向 与玩家的跳跃方向一致
	}
}
