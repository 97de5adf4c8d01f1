/*
 * Exercises the player's weapons inside a started level: switching by broadcasting an int index on
 * "switchWeapon", firing by sending OnPress to FireBtn, reloading, and throwing and exploding
 * grenades. Each test checks animation clips, ammo in Data arrays, spawned effects and kill
 * counts. Time moves only through Host.Step with an explicit deltaTime, so every timing assertion
 * rests on a step count: 30 steps of 0.02 give 0.6 seconds.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// The property is read fresh on each use because a switch replaces the weapon model.
	/// </summary>
	static Animation GunAnim { get { return Scene.PlayerOne.WeaponObject.GetComponent<Animation>(); } }

	static void Fire(bool pressed)
	{
		// true presses and holds the button, and false releases it.
		GameObject.Find("FireBtn").SendMessage("OnPress", pressed);
	}

	[Fact]
	public void SwitchWeaponReplacesTheModelAndKeepsTheView()
	{
		Scene.StartLevel(1);
		// The view is turned and index 3 is emptied, so the test can show that a switch refills
		// the magazine to 30 and keeps the view direction.
		GameController.playerController.Rotate(10, 20, 0);
		Vector3 view = GameController.playerController.forward;
		Data.QiangZiDan[3] = 0;

		Messenger<int>.Broadcast("switchWeapon", 3);
		Host.Step();

		Assert.Equal(3, Data.ShiYongQiang);
		Assert.Equal(0.1f, Player.ShootingInterval);
		Assert.Equal(30, Data.QiangZiDan[3]);
		Assert.Equal(2, Data.DanHeShangXian[3]);
		Assert.Equal("3ShootAudioClip", GameObject.Find("_Player").GetComponent<GunSoundControl>().ShootAudioClip.name);
		Assert.Same(Camera.main.transform, GameController.playerController);
		// The new model is parented to the main camera transform, which is playerController.
		Assert.Same(GameController.playerController, Scene.PlayerOne.WeaponObject.transform.parent);
		Assert.Equal(view.ToString(), GameController.playerController.forward.ToString());
		Assert.True(GunAnim.IsPlaying("draw"));
	}

	[Theory]
	[InlineData(1, 0.08f)]
	[InlineData(2, 1.3f)]
	[InlineData(12, 0.15f)]
	[InlineData(5, 0.1f)]
	public void ShootingIntervalFollowsTheWeapon(int weapon, float interval)
	{
		Scene.StartLevel(1);
		Messenger<int>.Broadcast("switchWeapon", weapon);
		Assert.Equal(interval, Player.ShootingInterval);
	}

	[Fact]
	public void GrenadeKeepsTheSoundsAndIsThrownFromTheMuzzle()
	{
		Scene.StartLevel(1);
		Messenger<int>.Broadcast("switchWeapon", 11);
		// The grenade keeps the shoot clip of the weapon used before it.
		Assert.Equal("1ShootAudioClip", GameObject.Find("_Player").GetComponent<GunSoundControl>().ShootAudioClip.name);
		Assert.True(GunAnim.IsPlaying("deploy"));
		Scene.Steps(30);

		// A single press throws: the count for index 11 drops to 0 and the grenade spawns at the
		// muzzle moving at speed 20.
		Fire(true);
		Host.Step();
		Fire(false);

		Assert.Equal(0, Data.QiangZiDan[11]);
		Assert.True(GunAnim.IsPlaying("pullpin"));
		GameObject grenade = GameObject.Find("Grenade(Clone)");
		Assert.Equal(Scene.PlayerOne.MuzzlePos.position.ToString(), grenade.transform.position.ToString());
		Assert.Equal(20f, grenade.GetComponent<Rigidbody>().velocity.magnitude, 3);
		// 61 steps of 0.02, about 1.22 seconds, reach the throw clip; 30 more return to deploy.
		Scene.Steps(61);
		Assert.True(GunAnim.IsPlaying("throw"));
		Scene.Steps(30);
		Assert.True(GunAnim.IsPlaying("deploy"));
	}

	[Fact]
	public void FireButtonKillsTheEnemyAheadOncePerInterval()
	{
		Scene.StartLevel(1);

		Fire(true);
		// One step with fire held kills the enemy straight ahead: ammo goes from 30 to 29, one
		// GangstersDeath appears and ZongShaRenShu saves 1.
		Host.Step();

		Assert.Equal(29, Data.QiangZiDan[1]);
		Assert.True(GunAnim.IsPlaying("shoot1"));
		Assert.Single(GameObject.FindGameObjectsWithTag("GangstersDeath"));
		Assert.NotNull(GameObject.Find("HitEBodyEff(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("ZongShaRenShu"));

		Scene.Steps(10, 0.05f);
		Fire(false);
		Scene.Steps(5, 0.05f);
		// From 30 to 24 is six shots while held for about half a second, with none after release.
		Assert.Equal(24, Data.QiangZiDan[1]);
	}

	[Fact]
	public void ShotAtTheGroundMakesAGroundEffect()
	{
		Scene.StartLevel(1);
		// Pitching 45 degrees aims at the ground, so no enemy dies and three Gangsters remain.
		GameController.playerController.Rotate(45, 0, 0);

		Fire(true);
		Host.Step();

		Assert.NotNull(GameObject.Find("HitGroundEff(Clone)"));
		Assert.Null(GameObject.Find("HitEBodyEff(Clone)"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Gangsters").Length);
	}

	[Fact]
	public void EmptyGunReloadsFromABoxThenPlaysTheEmptyShot()
	{
		Scene.StartLevel(1);
		Data.QiangZiDan[1] = 0;
		// One spare box is given to index 1.
		Data.BaoCunZiDanJia(1, 1);

		Fire(true);
		Host.Step();
		Assert.True(GunAnim.IsPlaying("reload"));
		// The refill and the used box are saved at once, but firing waits for the reload clip, so
		// after 20 steps the count is still 30.
		Assert.Equal(30, Data.QiangZiDan[1]);
		Assert.Equal(0, PlayerPrefs.GetInt("DanHeShangXian1"));
		Scene.Steps(20);
		Assert.Equal(30, Data.QiangZiDan[1]);

		Scene.Steps(10);
		Assert.True(Data.QiangZiDan[1] < 30);
		// With the magazine and boxes both empty, holding fire plays shoot_empty.
		Data.QiangZiDan[1] = 0;
		Scene.Steps(5);
		Assert.True(GunAnim.IsPlaying("shoot_empty"));
		Assert.Equal(0, Data.DanHeShangXian[1]);
	}

	[Fact]
	public void SniperReloadInsertsFourShellsThenDraws()
	{
		Scene.StartLevel(2);
		AudioSource audio = GameObject.Find("_Player").GetComponent<AudioSource>();
		Data.QiangZiDan[2] = 0;

		Fire(true);
		// Sniper reload runs in 0.1 second steps: start_reload, then insert with its shell sound,
		// then draw with the boltpull sound, leaving 5 rounds; 8 more steps fire one.
		Host.Step(0.1f);
		Assert.True(GunAnim.IsPlaying("start_reload"));
		Scene.Steps(6, 0.1f);
		Assert.True(GunAnim.IsPlaying("insert"));
		Assert.Equal("2InsertShellAudioClip", audio.lastPlayed.name);
		Scene.Steps(22, 0.1f);
		Assert.True(GunAnim.IsPlaying("draw"));
		Assert.Equal("2BoltpullAudioClip", audio.lastPlayed.name);
		Assert.Equal(5, Data.QiangZiDan[2]);

		Scene.Steps(8, 0.1f);
		Assert.Equal(4, Data.QiangZiDan[2]);
		Fire(false);
	}

	[Fact]
	public void EachGunAnimationPlaysItsClip()
	{
		Scene.StartLevel(1);
		GunAnimation gun = Scene.PlayerOne.WeaponObject.GetComponent<GunAnimation>();

		gun.idle();
		Assert.True(GunAnim.IsPlaying("idle"));
		// shootFast raises the shoot1 speed to 2.5, and shoot1 resets it to 1.
		gun.shootFast();
		Assert.True(GunAnim.IsPlaying("shootfast"));
		Assert.Equal(2.5f, GunAnim["shoot1"].speed);
		gun.shoot1();
		Assert.Equal(1f, GunAnim["shoot1"].speed);
		gun.shootEmpty();
		Assert.True(GunAnim.IsPlaying("shoot_empty"));
		gun.reload();
		Assert.True(GunAnim.IsPlaying("reload"));
	}

	[Fact]
	public void GrenadeExplodesOnceWithinFive()
	{
		Scene.StartLevel(1);
		// The grenade sits at z 6, so this medic is 5 away and farMedic 5.1; only the one within 5
		// dies.
		GameObject medic = new GameObject("Medic") { tag = "Medical" };
		medic.transform.position = new Vector3(0, 0, 11);
		medic.AddComponent<Enemy>();
		GameObject farMedic = new GameObject("FarMedic") { tag = "Medical" };
		farMedic.transform.position = new Vector3(0, 0, 11.1f);
		farMedic.AddComponent<Enemy>();
		GameObject prefab = GameController.instance.WeaponPrefabs[11].GetComponent<Player>().Grenade;
		GameObject grenade = Object.Instantiate(prefab, new Vector3(0, 0, 6), Quaternion.identity) as GameObject;

		// Hitting box does not explode the grenade; hitting Ground does.
		grenade.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("box")));
		Assert.Null(GameObject.Find("GrenadeEffect(Clone)"));
		grenade.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Ground")));

		// Unity's bool conversion is false for a destroyed object.
		Assert.False(grenade);
		Assert.NotNull(GameObject.Find("GrenadeEffect(Clone)"));
		GameObject[] dead = GameObject.FindGameObjectsWithTag("GangstersDeath");
		Assert.Equal(2, dead.Length);
		Assert.Equal("Medical", farMedic.tag);
		// The Rigidbody is on the GangstersDeath object, with mass 10 and velocity (0, 300, 300),
		// while the medic itself has none.
		Rigidbody body = dead[0].GetComponent<Rigidbody>();
		Assert.Equal(10f, body.mass);
		Assert.Equal(new Vector3(0, 300, 300).ToString(), body.velocity.ToString());
		Assert.Null(medic.GetComponent<Rigidbody>());
		Assert.Equal(2, Data.ZongShaRenShu);
	}
}
