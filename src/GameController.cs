/*
 * Keeps shared game state in static fields and reacts to three broadcast events that Start
 * registers: "switchWeapon" runs SwitchWeapon, "startGame" runs StartGame and "FailLevel" runs
 * FailLevel. StartGame clears the enemies, puts the player at a random spawn point, picks a weapon
 * from the level's gun list, then resets counters and the in-game UI. SwitchWeapon creates the
 * weapon prefab and copies its parts and sounds onto the existing _Player. It swaps in the
 * prefab's PlayerController and destroys the old controller and the prefab copy. Update finds
 * playerController and PlayerTran again once they are destroyed and records press and release
 * positions into Data.
 */
using UnityEngine;
using System;

#region GameController
/// <summary>
/// 游戏控制, 射击控制
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary> 炸到地面后的点火效果（图） </summary>
	public GameObject HitGroundEff;

	/// <summary> 击中目标时的火光效果（图） </summary>
	public GameObject HitEBodyEff;

 
    /// <summary> 创建枪口火焰的引用 </summary>
    public Transform LineEffectTran;
    
    /// <summary> 狙击之眼 </summary>
    public GameObject SniperSight;

    /// <summary> 摇控杆 </summary>
	public Joystick JoystickS;

    /// <summary> 瞄准镜贴图 </summary>
	public GUITexture AimTexture1;

    /// <summary> 辅助瞄准贴图 </summary>
	public GUITexture AimTexture2;

    /// <summary>绑定武器模型/// </summary>
    public GameObject[] WeaponPrefabs;

	/// <summary> 玩家的对象旋转方向引用 </summary>
	private Quaternion playerRotation;

	/// <summary> 玩家的对象旋转 </summary>
	public static Transform PlayerTran;
	/// <summary> 玩家控制器 </summary>
	public static Transform playerController;

	/// <summary> 判断是不是换枪中 </summary>
	public static bool IsSwitchWeapon = false;

    /// <summary>
    /// Set in Start, so it stays null until a GameController has started and then refers to the
    /// last one that started.
    /// </summary>
    public static GameController instance;

    /// <summary>枪的控制对象的引用/// </summary>
    public GameObject playController;

    /// <summary>地雷预制模型/// </summary>
    public GameObject Mine;

    /// <summary>
    /// Filled by StartGame only on sniper levels, with every "Box"-tagged object present at that
    /// moment; on other levels it keeps whatever it held before.
    /// </summary>
    public static GameObject[] sniperBox;

	void Start () 
    {
        instance = this;
        // GameObject.Find returns null when nothing is named "_Player", so reading .transform here
        // throws if the scene lacks it.
        PlayerTran = GameObject.Find("_Player").transform;

		// The listeners exist only from Start on, so a broadcast sent earlier reaches nothing
		// here; FailLevel itself broadcasts "switchWeapon" with 13, which comes back into
		// SwitchWeapon.
		Messenger<int>.AddListener ("switchWeapon", SwitchWeapon);
		Messenger.AddListener ("startGame", StartGame);
		Messenger.AddListener ("FailLevel", FailLevel);

		transform.position = Camera.mainCamera.transform.position;
	}
	
    void Update()
    {
        // Unity's bool test on a destroyed object is false. After SwitchWeapon destroys the old
        // PlayerController, the next frame lands here, finds the reparented prefab controller by
        // name and gives it the rotation SwitchWeapon saved in playerRotation.
        if (!playerController)
        {
            playerController = GameObject.Find("PlayerController").transform;

            playerController.rotation = playerRotation;
        }

        // SwitchWeapon points PlayerTran at the prefab copy and then destroys that copy. From the
        // next frame this test is true, and PlayerTran goes back to "_Player".
        if (!PlayerTran)
        {
            PlayerTran = GameObject.Find("_Player").transform;

            transform.position = Camera.mainCamera.transform.position;
        }

        UpDownPos();
	}
    
	/// <summary>
	/// Only a UI hit on an object named "Thumb" or "BG" counts; a hit on any other UI object, or no
	/// hit, returns false. JoystickEvent uses this to ignore drags over those controls.
	/// </summary>
	public static bool isMouseOverUI {//UI&3D嵌合，防止鼠标或者手指在UI上的时候触发手指触碰地面事件
		get {
			var mousePos = Input.mousePosition;              
			// UICamera.lastHit is read only after Raycast returned true, so its collider belongs
			// to this hit.
			var  obj = UICamera.Raycast(mousePos)?UICamera.lastHit.collider.gameObject:null;                        
			if (obj != null)
			{
				if (obj.name.Equals("Thumb")||obj.name.Equals("BG"))
				{
					return true;
				}       
				
			}
			return false;            			 
				
		}
		
	}

    /// <summary>//上下
    /// 
    /// </summary>
	private void UpDownPos()
    {
        // If several touches begin or end in one frame, the last one in touch order wins. The
        // mouse check below runs after the touches and can overwrite them in the same frame.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch _icTouch = Input.GetTouch(i);
            if (_icTouch.phase == TouchPhase.Began )
            {
                Data.AnXiaDian = _icTouch.position;
            }
           else if (_icTouch.phase == TouchPhase.Ended)
            {
                // Releasing resets Data.AnXiaDian to (0,0) and stores the release point in
                // Data.TaiQiDian.
                Data.AnXiaDian.x = Data.AnXiaDian.y = 0;
                Data.TaiQiDian = _icTouch.position;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            Data.AnXiaDian = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Data.AnXiaDian.x = Data.AnXiaDian.y = 0;
            Data.TaiQiDian = Input.mousePosition;
        }
        
	}
	
	/// <summary>/// 换武器
	/// 
	/// </summary>
	/// <param name="index">Index.</param>
	public void SwitchWeapon(int index){
		//进入换枪状态，停止射击

	    if(index == 13)
	    {
			// For index 13, Data.ShiYongQiang is left as it is, so the interval switch and the
			// refill check below use the current weapon, while WeaponPrefabs[13] is still the
			// prefab that gets created.
			IsSwitchWeapon = true;
		}
		else
		{
			IsSwitchWeapon = true;			
			Data.ShiYongQiang = index;
			
		}
		

	    // The weapon in use (the kept one for 13): 1 sets 0.08, 2 sets 1.3, 12 sets 0.15 and every
	    // other weapon 0.1.
	    switch (Data.ShiYongQiang)
	    {
	        case 1:
	            Player.ShootingInterval = 0.08f;
	            break;
            case 2:
	            Player.ShootingInterval = 1.3f;
	            break;
            case 12:
	            Player.ShootingInterval = 0.15f;
	            break;
	        default:
	            Player.ShootingInterval = 0.1f;
	            break;
	    }

		// Both objects are found again by name here rather than read from the statics, so the copy
		// below targets the scene's current _Player and controller.
		GameObject playerObj = GameObject.Find ("_Player");
		playerController = GameObject.Find("PlayerController").transform;
		Transform tempPlayerController = playerController.transform;
		Vector3 tempRotate = playerController.eulerAngles;
        JoystickEvent.XAngle = 0f;
        JoystickEvent.YAngle = 0f;

		tempPlayerController.eulerAngles = tempRotate;
        // The prefab copy starts at the current player pose and sits under the same parent as
        // _Player; WeaponPrefabs must be longer than index or this throws.
        GameObject _mo = Instantiate(WeaponPrefabs[index], PlayerTran.position, PlayerTran.rotation) as GameObject;
        _mo.transform.parent = playerObj.transform.parent;

        PlayerTran = _mo.transform;
        // Saved here and applied by Update to the new controller once the old one is destroyed.
        playerRotation = playerController.rotation;

        Player playerOne = playerObj.GetComponent<Player>();
        Player playerTwo = _mo.GetComponent<Player>();
        // These references point into the new instance. Only objects inside its "PlayerController"
        // subtree survive, because that subtree is moved out before the instance is destroyed.
        playerOne.MuzzlePos = playerTwo.MuzzlePos;
        playerOne.PlayerCtrl = playerTwo.PlayerCtrl;
        playerOne.WeaponObject = playerTwo.WeaponObject;

        // Only weapon 11 keeps a Grenade reference; every other weapon clears it.
        if (index == 11)
            playerOne.Grenade = playerTwo.Grenade;
        else
            playerOne.Grenade = null;

        // For weapon 11 the audio copy is skipped, so _Player keeps the clips of the weapon it had
        // before.
        if (index != 11)
        {
            GunSoundControl gunController = playerObj.GetComponent<GunSoundControl>();
            GunSoundControl gunController2 = _mo.GetComponent<GunSoundControl>();
            gunController.GType = gunController2.GType;
            gunController.ShootAudioClip = gunController2.ShootAudioClip;
            gunController.ClipInAudioClip = gunController2.ClipInAudioClip;
            gunController.ClipOutAudioClip = gunController2.ClipOutAudioClip;
            gunController.BoltpullAudioClip = gunController2.BoltpullAudioClip;
            gunController.BoltslapAudioClip = gunController2.BoltslapAudioClip;
            gunController.ReadyAudioClip = gunController2.ReadyAudioClip;
            gunController.InsertShellAudioClip = gunController2.InsertShellAudioClip;
            gunController.DeployAudioClip = gunController2.DeployAudioClip;
        }

        // transform.Find throws here through .transform if the prefab has no child named
        // "PlayerController".
        _mo.transform.Find("PlayerController").transform.parent = playerController.parent;
        // Unity's Destroy takes effect at the end of the frame, so both objects still exist for
        // the rest of this call.
        Destroy(playerController.gameObject);
        Destroy(_mo.gameObject);
        
        // initPlay is skipped for 13, the index FailLevel sends.
        if (index != 13)
            playerObj.GetComponent<Player>().initPlay();

		// When Data.QiangZiDan for the weapon is 0 and Data.DanHeShangXian is above 0, QiangZiDan
		// takes Data.YiheZidanShu and BaoCunZiDanJia gets DanHeShangXian minus one. For example, 3
		// passes 2; with DanHeShangXian at 0, nothing changes.
		if(Data.QiangZiDan[Data.ShiYongQiang] == 0 && Data.DanHeShangXian[Data.ShiYongQiang] > 0)
		{
			Data.QiangZiDan[Data.ShiYongQiang] = Data.YiheZidanShu[Data.ShiYongQiang];
			Data.BaoCunZiDanJia(Data.ShiYongQiang,(Data.DanHeShangXian[Data.ShiYongQiang] - 1));
		}

		transform.position = Camera.mainCamera.transform.position;
		IsSwitchWeapon = false;
	}



	/// <summary>/// 设置玩家出生位置
	/// 
	/// </summary>
    public void SetPlayerPosition()
    {
        // Random.Range with ints excludes its upper bound, so posIndex falls in 0..Length-1. With
        // no "PlayerPos" object the array is empty and the indexing below throws.
        GameObject[] playpositions = GameObject.FindGameObjectsWithTag("PlayerPos");

        int posIndex = UnityEngine.Random.Range(0, playpositions.Length);

        GameObject playPos = playpositions[posIndex];

        PlayerTran.position = playPos.transform.position;

        PlayerTran.rotation = playPos.transform.rotation;

        // The controller takes the spawn's rotation too, so the view starts facing the way the
        // spawn point faces.
        playerController.rotation = PlayerTran.rotation;
    }

    /// <summary>
    /// 设置玩家模式，在难度关卡创建地雷///
    /// </summary>
    /// <param name="IsMineLevel">是否地雷关</param>
    public void CreateMine(bool IsMineLevel)
    {
        // At most one mine is placed per call, at one random "MinePoint"; a non-mine level or a
        // scene without such points places none.
        if (IsMineLevel)
        {
            GameObject[] points = GameObject.FindGameObjectsWithTag("MinePoint");
            if (points.Length > 0)
            {
                int Mindex = UnityEngine.Random.Range(0, points.Length);
                GameObject minePoint = points[Mindex];

                Instantiate(Mine, minePoint.transform.position, Quaternion.identity);
            }

        }
    }
	/// <summary>/// 开始游戏，消灭所有怪物
	/// </summary>
    private void ClearEnemys()
    {
        // Objects under all three tags are removed, including those already tagged
        // "GangstersDeath".
        GameObject[] go = GameObject.FindGameObjectsWithTag("GangstersDeath");
        for (int i = 0; i < go.Length; i++)
        {
            Destroy(go[i]);
        }
        go = GameObject.FindGameObjectsWithTag("Gangsters");
        for (int i = 0; i < go.Length; i++)
        {
            Destroy(go[i]);
        }
        //清除医疗兵
        go = GameObject.FindGameObjectsWithTag("Medical");
        for (int i = 0; i < go.Length; i++)
        {
            Destroy(go[i]);
        }
    }


    //*********设置武器、怪物人数、（狙击）箱子
    /// <summary>
	/// 开始游戏，发送消息------玩家模式
	/// 开始游戏后，获取当前关卡的武器配置，根据配置切换武器
	/// </summary>
	private void StartGame () 
    {
        // The tutorial panel is switched on while TutorialIndex is below 10 and the panel exists.
        if (TutorialManager.TutorialIndex < 10 && UIMainMenu.instance.TutorialPanel != null)UIMainMenu.instance.TutorialPanel.SetActive(true);

		RiseSdk.Instance.CloseBanner();//开始游戏关闭横幅广告
		ClearEnemys();//清除怪物，开始游戏。
		SetPlayerPosition();//设置玩家随机出生位置。

		if(Data.MoShi == 0)//游戏模式
		{
            int guncount = 0;
            int gunIndex = 0;
		    // CurrentSelectLevel counts from 1, so level 1 reads gameLevelDates[0].
		    GameLevelData levelData = UIMenuBase._instance.gameLevelDates[UIMenuBase.CurrentSelectLevel - 1];
            CreateMine(levelData.MineLevel);//如果是地雷

            for(int i = 0;i < levelData.guns.Length;i++)//获取武器配置
            {
                if (levelData.guns[i] == 1)
                {
                    guncount++;//武器种类数量
                    gunIndex = i;
                    //不要break;，多个等于1的情况，gunIndex值为最后一个等于1的地方
                }
                
            }
            
            // For guns {0,1,0}, guncount is 1 and gunIndex is 1, so DangQianJiQiang is used. For
            // {1,0,1}, guncount is 2, so ShiYongQiang is kept. For all zeros, guncount is 0 and
            // gunIndex stays 0, so weapon 12 is used. A single 1 at index 3 or above switches
            // nothing.
            if(guncount <= 1)//武器种类小于等于1
            {

                if (gunIndex == 0)//手枪
                {
                    SwitchWeapon(12);
                }else if(gunIndex == 1)//当前选择的机枪
                {
                    SwitchWeapon(Data.DangQianJiQiang);
                }
                else if (gunIndex == 2)
                {
                    SwitchWeapon(Data.DangQianJuJiQiang);
                }
            }else{//武器种类大于1
				SwitchWeapon(Data.ShiYongQiang);            
			}

            
		}
		else//自定义模式
		{
            SwitchWeapon(Data.ShiYongQiang);
		}

		// Counters and life are reset before CreateEnemy, so the new wave is counted from zero.
		EnemyManager.EnemyNumbers = 0;
		ShowRevive.ReviveTimes = 0;
		Player.CurLifeValue = 100;
        Player.isGameOver = false;
		EnemyManager.instance.CreateEnemy();//开始游戏生成怪物

		UIGameIn.instance.TimeCount = 0;
		UIGameIn.instance.isTiming = true;
        // A new array of ten zeros replaces any data from the previous round.
        Enemy.Datas = new int[10];
        Enemy.MinEnemy = 0;
		UIGameIn.instance.InitRank();//判断军衔
		// The first entry of EveryWaveEnemyNums is read in every mode.
		Data.CustomWaveShu = UIMenuBase._instance.challangeModel.EveryWaveEnemyNums[0];//设置模式中杀敌数

        UIGameIn.instance.MiniMap.SetActive(true);
        UIGameIn.instance.HeadShot.SetActive(false);
        UIGameIn.instance.addone.SetActive(false);
        UIGameIn.instance.UserHeadShot.text = "" + 0;
        Player.isPressedFire = false;
        UIGameIn.instance.ReloadBtn.SetActive(true);
        UIGameIn.isDesmantle = false;
        FireBtnEvent.isUserShoot = false;
        Enemy.ForAd = false;

        // This lookup runs in both modes, so gameLevelDates must cover CurrentSelectLevel even
        // when Data.MoShi is not 0.
        if (UIMenuBase._instance.gameLevelDates[UIMenuBase.CurrentSelectLevel - 1].SniperLevel)
        {
            UIGameIn.instance.jumpBtn.gameObject.SetActive(false);

            // Only sniper levels refresh sniperBox.
            sniperBox = FindBox();
        }
        else
        {
            UIGameIn.instance.jumpBtn.gameObject.SetActive(true);
        }
	}


    /// <summary>////找到所有的箱子
    /// </summary>
    /// <returns></returns>
    public GameObject[] FindBox()
    {
        GameObject[] boxs =  GameObject.FindGameObjectsWithTag("Box");

        return boxs;
    }




	public void FailLevel () 
	{
		// Goes through the Messenger table to SwitchWeapon(13), then shows the loss text for the
		// value 2 passed with PopMsg.
		Messenger<int>.Broadcast ("switchWeapon", 13);	
		Messenger<string,int>.Broadcast ("PopMsg","Sorry! You Lost.",2);

		
	}
    
	//*奖励广告
	public void AddPointsByAds(string coins)
	{
        Data.ZongShaRenShu = 0;
        Data.ZengJiaZongJiShaShu(0);
        // For JinBiShu 120 and coins "50", 170 is saved. int.Parse throws on non-numeric text, but
        // the two calls above have already run by then.
        Data.BaoCunJinbiShu(Data.JinBiShu + int.Parse(coins));
		Messenger<string>.Broadcast ("showMsg","Get "+coins+" coins");
		Messenger.Broadcast("updateStoreData");

	}
	
	
	
	public void  CreateHitGroundEffect(Vector3 point)
	{
		
		// Both effect methods rotate the new object like the main camera.
		Instantiate(HitGroundEff,point,Camera.mainCamera.transform.rotation);

	}
	


	public void CreateHitBodyEffect(Vector3 point)
	{
		Instantiate(HitEBodyEff,point,Camera.mainCamera.transform.rotation);

	}
	
}
#endregion
