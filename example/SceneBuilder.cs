/*
 * Builds the game scene in code, after resetting saved data, message listeners and static flags.
 * Every object goes under a root that stays inactive while its components' fields are set, and the
 * root is activated last. Prefabs wait under a holder that is never activated. BuildStore and
 * BuildPlane add the store and plane sections, and Rig makes the player rig used by the weapon
 * prefabs and "_Player". Make places and tags each new object.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code what the game's scene holds: its objects, components and Inspector values.
/// Missing art is blank: no textures, sounds or meshes, only named clips and empty sprites.
/// </summary>
public static class SceneBuilder
{
	/// <summary>The layer of what can be shot.</summary>
	public const int CanShotLayer = 8;

	static readonly string[] GunClips = { "idle", "draw", "shoot1", "shootfast", "shoot_empty", "reload", "start_reload", "insert", "pullpin", "throw", "deploy" };

	/// <summary>A new scene on a fresh install: empty saved game, messages and tutorial.</summary>
	public static void Build()
	{
		// Statics outlive a build, so each one read at start is reset here. PlayerPrefs is wiped
		// before Data.DuQu so that DuQu falls back to its defaults, such as 500 coins.
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Data.DuQu();
		// The table is static, so listeners added by an earlier build's components would otherwise
		// remain.
		MessengerInternal.eventTable.Clear();
		TutorialManager.TutorialIndex = 0;
		UIGameIn.isAutoShoot = false;
		Player.isPressedFire = false;

		// The root stays inactive while it is filled, so no component's Awake runs before its
		// fields are set.
		GameObject scene = new GameObject("Scene");
		scene.SetActive(false);
		// Prefabs are not in the scene: they wait under an inactive holder.
		GameObject prefabs = Make("Prefabs", scene);
		// This holder is never activated, so its children stay inactive in the hierarchy. Ray
		// casts and Camera.main skip them, including the MainCamera-tagged controller inside each
		// weapon prefab.
		prefabs.SetActive(false);

		Grenade grenade = Make("Grenade", prefabs).AddComponent<Grenade>();
		grenade.gameObject.AddComponent<Rigidbody>();
		grenade.gameObject.AddComponent<Collider>();
		grenade.GrenadeEffectObj = Make("GrenadeEffect", prefabs);
		GameObject enemy = Make("Enemy", prefabs, Vector3.zero, "Gangsters");
		// Layer 8 puts enemies inside the joystick's ray mask, 1 << 8 = 256.
		enemy.layer = CanShotLayer;
		enemy.AddComponent<Collider>();
		enemy.AddComponent<Enemy>();

		GameController game = Make("GameController", scene).AddComponent<GameController>();
		game.HitGroundEff = Make("HitGroundEff", prefabs);
		game.HitEBodyEff = Make("HitEBodyEff", prefabs);
		game.Mine = Make("Mine", prefabs);
		game.WeaponPrefabs = new GameObject[14];
		for (int i = 0; i < 14; i++)
		{
			GameObject weapon = Make("Weapon" + i, prefabs);
			Player player = Rig(weapon);
			GunSoundControl sound = weapon.GetComponent<GunSoundControl>();
			sound.GType = i;
			// Every AudioClip field gets a clip named by index and field name, for example
			// "3ShootAudioClip" for weapon 3.
			foreach (FieldInfo f in typeof(GunSoundControl).GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip { name = i + f.Name });
			// Only weapon 11 gets the grenade prefab, and Player.Update clones it only when weapon
			// 11 is in use.
			if (i == 11) player.Grenade = grenade.gameObject;
			game.WeaponPrefabs[i] = weapon;
		}
		// This is the only rig outside the prefab holder, so its controller camera is what
		// Camera.main returns. It alone gets an AudioSource.
		Rig(Make("_Player", scene)).gameObject.AddComponent<AudioSource>();

		Make("PlayerPos", scene, Vector3.zero, "PlayerPos");
		Make("PlayerPos", scene, new Vector3(0, 0, -4), "PlayerPos");
		Make("MinePoint", scene, new Vector3(3, 0, 3), "MinePoint");
		Make("box", scene, new Vector3(2, 0, 6), "Box");
		// A sphere of radius 1000 centred at y = -1001 has its top at y = -1, so near the origin
		// it acts as a nearly flat floor.
		Make("Ground", scene, new Vector3(0, -1001, 0)).AddComponent<Collider>().radius = 1000;

		EnemyManager enemies = Make("EnemyManager", scene).AddComponent<EnemyManager>();
		enemies.EnemyPrefab = enemy;
		// Enemy i takes spawn point i % 3, so level 1's three enemies get one point each.
		enemies.SpawnPoints = new[] { Make("Spawn", scene, new Vector3(0, 0, 10)).transform, Make("Spawn", scene, new Vector3(4, 0, 10)).transform, Make("Spawn", scene, new Vector3(-4, 0, 10)).transform };

		UIMenuBase menu = Make("UIMenuBase", scene).AddComponent<UIMenuBase>();
		// The levels are read as gameLevelDates[CurrentSelectLevel - 1]. Level 1 has 3 enemies and
		// 60 s; level 2 has 2 enemies and 90 s and is both a mine and a sniper level.
		menu.gameLevelDates = new[] { Level(menu, new[] { 0, 1, 0 }, 3, 60, false), Level(menu, new[] { 0, 0, 1 }, 2, 90, true) };
		menu.challangeModel = new ChallangeModel { EveryWaveEnemyNums = new[] { 5, 10 } };
		UIMainMenu mainMenu = Make("UIMainMenu", scene).AddComponent<UIMainMenu>();
		mainMenu.TutorialPanel = Make("TutorialPanel", mainMenu.gameObject);
		mainMenu.TutorialPanel.SetActive(false);

		GameObject gameIn = Make("UIGameIn", scene);
		UIGameIn ui = gameIn.AddComponent<UIGameIn>();
		ui.MiniMap = Make("MiniMap", gameIn);
		ui.HeadShot = Make("HeadShot", gameIn);
		ui.addone = Make("addone", gameIn);
		ui.ReloadBtn = Make("ReloadBtn", gameIn);
		ui.UserHeadShot = Label("UserHeadShot", gameIn);
		ui.jumpBtn = Make("jumpBtn", gameIn).AddComponent<UIButton>();
		ui.MsgLabel = Label("MsgLabel", gameIn);
		ui.MsgLabel.gameObject.SetActive(false);
		ui.RankLabel = Label("RankLabel", gameIn);
		// InitRank keeps the last threshold reached: 25 kills passes 0 and 20 but not 100, which
		// gives "Sergeant".
		ui.RankKills = new[] { 0, 20, 100 };
		ui.RankNames = new[] { "Private", "Sergeant", "Captain" };
		// With the default 100 by 40 size, UICamera.Raycast finds this button for x 670 to 770 and
		// y 80 to 120, and only because it has a Collider.
		GameObject fire = Make("FireBtn", gameIn, new Vector3(720, 100, 0));
		fire.AddComponent<UISprite>();
		fire.AddComponent<Collider>();
		fire.AddComponent<FireBtnEvent>();

		// The joystick: two GUITextures shown where a touch begins, and its NGUI area "BG".
		JoystickEvent joystickEvent = Make("JoystickEvent", scene).AddComponent<JoystickEvent>();
		joystickEvent.JoystickBgImg = Make("JoystickBG", scene).AddComponent<GUITexture>();
		joystickEvent.JoystickBgImg.pixelInset = new Rect(20, 20, 120, 120);
		joystickEvent.JoyStickImg = Make("JoystickThumb", scene).AddComponent<GUITexture>();
		// The thumb's centre, (55 + 25, 55 + 25) = (80, 80), matches the background's centre of 20
		// + 60 on each axis.
		joystickEvent.JoyStickImg.pixelInset = new Rect(55, 55, 50, 50);
		joystickEvent.JoystickBgImg.gameObject.SetActive(false);
		joystickEvent.JoyStickImg.gameObject.SetActive(false);
		joystickEvent.JoystickS = game.JoystickS = joystickEvent.JoyStickImg.gameObject.AddComponent<Joystick>();
		joystickEvent.CanShotLayerMask = 1 << CanShotLayer;
		// The area spans screen x and y from 0 to 160; the Collider added below is what lets
		// UICamera.Raycast find it.
		UISprite bg = Make("BG", scene, new Vector3(80, 80, 0)).AddComponent<UISprite>();
		bg.width = bg.height = 160;
		bg.gameObject.AddComponent<Collider>();
		Make("FingerGestures", scene).AddComponent<FingerGestures>();

		BuildStore(scene);
		BuildPlane(scene);
		GameObject result = Make("Result", scene);
		Label("ResultCoins", result).text = "300";
		result.transform.Find("ResultCoins").gameObject.AddComponent<NumberBeat>();
		result.SetActive(false);

		scene.SetActive(true);
	}

	static void BuildStore(GameObject scene)
	{
		GameObject storeObj = Make("UIWeaponStore", scene);
		UIWeaponStore store = storeObj.AddComponent<UIWeaponStore>();
		store.WeaponObjects = new GameObject[12];
		store.GunBulletTexts = new UILabel[12];
		store.WeaponLocks = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			// Slots 1 to 12 sit 50 apart starting from x = 100, so slot 12 is at x = 650.
			store.WeaponObjects[i] = Make("WeaponW" + (i + 1), storeObj, new Vector3(100 + i * 50, 300, 0));
			store.GunBulletTexts[i] = Label("Bullets" + (i + 1), store.WeaponObjects[i]);
			store.WeaponLocks[i] = Make("Lock" + (i + 1), store.WeaponObjects[i]);
		}
		store.DMGStars = new GameObject[5];
		store.FRateStars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			store.DMGStars[i] = Make("DMGStar" + i, storeObj);
			store.FRateStars[i] = Make("FRateStar" + i, storeObj);
		}
		store.BulletPriceShow = Make("BulletPriceShow", storeObj);
		store.BulletPriceText = Label("BulletPriceText", storeObj);
		store.UnlockPriceShow = Make("UnlockPriceShow", storeObj);
		store.UnlockPriceText = Label("UnlockPriceText", storeObj);
		store.SelectedIcon = Make("SelectedIcon", storeObj);
		store.CoinIcon = Make("CoinIcon", storeObj).AddComponent<UISprite>();
		store.CoinsText = Label("CoinsText", storeObj);
		store.lead = Make("lead", storeObj).AddComponent<UIButton>();

		Show3dGunsCtrl guns = Make("Show3dGuns", scene, new Vector3(0, -50, 0)).AddComponent<Show3dGunsCtrl>();
		guns.Guns = new GameObject[11];
		for (int i = 0; i < 11; i++)
			guns.Guns[i] = Make("Gun3d" + i, guns.gameObject);
		FreeCoinsCtrl free = Make("FreeCoins", storeObj).AddComponent<FreeCoinsCtrl>();
		free.FreeShow = Label("FreeShow", free.gameObject);

		// The camera that orbits the 3D model.
		GameObject modelCamera = Make("ModelCamera", scene);
		modelCamera.transform.eulerAngles = new Vector3(20, 0, 0);
		modelCamera.AddComponent<Camera>();
		CameraController orbit = modelCamera.AddComponent<CameraController>();
		orbit.target = guns.transform;
		orbit.cursorSpeed = new Vector3(10, 10, 1);
		orbit.dampening = new Vector2(2, 2);
		// The orbit starts at distance 5, inside the 2 to 10 zoom range set below.
		orbit.distance = orbit.targetDistance = 5;
		orbit.minDistance = 2;
		orbit.maxDistance = 10;
		orbit.canMove = true;
	}

	static void BuildPlane(GameObject scene)
	{
		FlyPlane plane = Make("Plane", scene, new Vector3(0, 100, 0)).AddComponent<FlyPlane>();
		plane.endPoint = Make("PlaneEnd", scene, new Vector3(0, 100, 500)).transform;
		plane.dropPoint = Make("DropPoint", scene).transform;
		plane.mainCamera = Make("PlaneCamera", scene, new Vector3(0, 102, -10)).AddComponent<Camera>();
		plane.player = Make("DropDownMan", scene);
		// The camera point sits 1.5 up and 3 back on z from the parachutist, which stays hidden
		// until it is activated.
		plane.player.AddComponent<DropDownMan>().cameraPoint = Make("CameraPoint", plane.player, new Vector3(0, 1.5f, -3)).transform;
		plane.player.SetActive(false);
		plane.preBlcakImg = Make("PreBlackImg", scene).AddComponent<UISprite>();
		plane.blackImg = Make("BlackImg", scene).AddComponent<UISprite>();
		plane.preBlcakImg.gameObject.SetActive(false);
		plane.blackImg.gameObject.SetActive(false);
		plane.speed = 0.5f;
		plane.flyTime = 3;
	}

	/// <summary>A player rig as the weapon prefabs and "_Player" hold it: controller, camera, gun model, muzzle.</summary>
	static Player Rig(GameObject root)
	{
		Player player = root.AddComponent<Player>();
		root.AddComponent<GunSoundControl>();
		GameObject controller = Make("PlayerController", root, Vector3.zero, "MainCamera");
		controller.AddComponent<Camera>();
		GameObject gun = Make("Gun", controller);
		Animation animation = gun.AddComponent<Animation>();
		foreach (string clip in GunClips)
			animation.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
		gun.AddComponent<GunAnimation>();
		player.MuzzlePos = Make("Muzzle", gun, new Vector3(0, 0, 1)).transform;
		player.PlayerCtrl = controller.transform;
		player.WeaponObject = gun;
		return player;
	}

	static GameLevelData Level(UIMenuBase menu, int[] guns, int enemyNums, float times, bool sniper)
	{
		GameLevelData level = Make("Level", menu.gameObject).AddComponent<GameLevelData>();
		level.guns = guns;
		level.EnemyNums = enemyNums;
		level.Times = times;
		level.MineLevel = level.SniperLevel = sniper;
		return level;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<UILabel>();
	}

	static GameObject Make(string name, GameObject parent, Vector3 position = default(Vector3), string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		// The parent is set before the position, and transform.position is a world position, so
		// the object ends up at the given point.
		g.transform.parent = parent.transform;
		g.transform.position = position;
		return g;
	}
}
