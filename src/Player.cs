/*
 * Fires the gun in use while the fire flag is held. Each Update first checks the game state and
 * the static shooting interval. It then shoots, throws a grenade, reloads or plays the empty
 * animation, depending on Data's bullet and box counts. Shooting also waits on canShoot, which
 * initPlay and reloading clear and only setShoot sets again.
 */
using UnityEngine;

/// <summary>
/// 玩家射击：按下开火时按射击间隔开枪，子弹打完后换弹盒
/// </summary>
public class Player : MonoBehaviour
{
	/// <summary> 射击间隔，换枪时设置 </summary>
	public static float ShootingInterval = 0.1f;
	public static float CurLifeValue = 100;
	public static bool isGameOver = false;
	/// <summary> 开火键是否按下 </summary>
	public static bool isPressedFire = false;

	/// <summary> 枪口 </summary>
	public Transform MuzzlePos;
	/// <summary> 玩家控制器 </summary>
	public Transform PlayerCtrl;
	/// <summary> 枪模型（带GunAnimation） </summary>
	public GameObject WeaponObject;
	/// <summary> 榴弹预制体，只有11号武器有 </summary>
	public GameObject Grenade;

	/// <summary> 拿枪、换弹时不能射击，等GunAnimation发setShoot </summary>
	bool canShoot = true;
	/// <summary>
	/// Starts far in the past so that the interval does not hold back the first shot.
	/// </summary>
	float lastShootTime = -100;

	GunAnimation GunAnim { get { return WeaponObject.GetComponent<GunAnimation>(); } }

	/// <summary> 换枪后拿枪 </summary>
	public void initPlay()
	{
		canShoot = false;
		GunAnim.draw();
	}

	public void setShoot(bool value)
	{
		canShoot = value;
	}

	void Update()
	{
		// With ShootingInterval 0.1, a shot at time 2.00 blocks further shots until Time.time
		// reaches 2.10.
		if (!isPressedFire || !canShoot || isGameOver || GameController.IsSwitchWeapon || Time.time - lastShootTime < ShootingInterval)
		{
			return;
		}
		lastShootTime = Time.time;
		int gun = Data.ShiYongQiang;
		if (Data.QiangZiDan[gun] > 0)
		{
			Data.QiangZiDan[gun]--;
			GunAnim.shoot1();
			if (gun == 11)
			{
				//扔榴弹
				GameObject grenade = Instantiate(Grenade, MuzzlePos.position, MuzzlePos.rotation) as GameObject;
				grenade.rigidbody.velocity = MuzzlePos.forward * 20;
			}
			else
			{
				Shoot();
			}
		}
		else if (Data.DanHeShangXian[gun] > 0)
		{
			//换弹盒
			canShoot = false;
			// The gun is refilled to one box and one box fewer is saved. canShoot stays false
			// until setShoot(true), so the next shot waits for it.
			GunAnim.reload();
			Data.QiangZiDan[gun] = Data.YiheZidanShu[gun];
			Data.BaoCunZiDanJia(gun, Data.DanHeShangXian[gun] - 1);
		}
		else
		{
			GunAnim.shootEmpty();
		}
	}

	/// <summary> 从屏幕中心发射线：打中敌人或医疗兵造成伤害，否则打在地面 </summary>
	void Shoot()
	{
		// The ray goes through the centre of the main camera's screen, so hits land where the view
		// is aimed rather than where the muzzle points.
		Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			GameObject target = hit.collider.gameObject;
			if (target.tag == "Gangsters" || target.tag == "Medical")
			{
				target.SendMessage("ApplyDamage", false);
				GameController.instance.CreateHitBodyEffect(hit.point);
			}
			else
			{
				GameController.instance.CreateHitGroundEffect(hit.point);
			}
		}
	}
}
