/*
 * Handles two touch inputs. Update shows the on-screen joystick where a touch begins in the
 * lower-left area and hides it when that finger ends. FingerGestures drags between that strip and
 * xMaxV turn GameController.playerController up and down and PlayerTran left and right, scaled by
 * camera FOV and Data.LingMinDu. In three tutorial steps, or with auto shoot on, each turn casts a
 * ray from the screen center.
 */
using UnityEngine;

/// <summary>/// 摇控事件
/// </summary>
public class JoystickEvent : MonoBehaviour 
{
	private bool isFingerMove = true;

	/// <summary>
	/// -1 means no finger owns the joystick; a finger takes it on Began and gives it back on Ended.
	/// </summary>
	private int joystickFingerId = -1;//摇杆的手指

	public GUITexture JoystickBgImg;

	public GUITexture JoyStickImg;
	
	public Joystick JoystickS;

	public static float XAngle = 0.0f;
	
	public static float YAngle = 0.0f;
	
	private Vector2 startPosition;

	private Vector3 rotateAngle;
	
	private float xScale;

	private float wFixedScale;
	
	private Vector3 aimSightVec3;
	
	private Ray ray;//摄像机中心发射的线
	
	private RaycastHit hitRay;
	
	public LayerMask CanShotLayerMask;

	private float xMaxV = 750.0f;
	
	private float yMaxV = 425.0f;
    private float JoyStickXMax = 300f;
	
	void Start()
	{
		// Both start as 800 divided by screen width: a 1600-wide screen gives 0.5.
		xScale = wFixedScale = 800.0f / Screen.width;

		// Limits scale from an 800×480 layout. On a 1600×960 screen, xMaxV becomes 1500, yMaxV 850
		// and JoyStickXMax 600.
		xMaxV *= Screen.width / 800.0f;
        yMaxV *= Screen.height / 480.0f;
        JoyStickXMax *= Screen.width / 800f;
	
		aimSightVec3.x = Screen.width * 0.5f;
		aimSightVec3.y = Screen.height * 0.5f;
		aimSightVec3.z = 0;

		FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
	}
	void Update()
	{
		for(int i = 0;i < Input.touchCount;++i)
		{
			Touch tempTouch = Input.GetTouch(i);
            // Only touches in the bottom-left area set up the joystick; the end of that finger
            // puts it away wherever it is lifted.
            if (tempTouch.phase == TouchPhase.Ended && tempTouch.fingerId == joystickFingerId)
            {
                JoystickBgImg.gameObject.SetActive(false);
                JoyStickImg.gameObject.SetActive(false);
                JoystickS.ResetJoystick();
                joystickFingerId = -1;
            }
            else if (tempTouch.position.x <= JoyStickXMax)
            {
                
                if (tempTouch.position.y <= yMaxV)
                {
                    if (tempTouch.phase == TouchPhase.Began)//当手指接触屏幕时，设置JoystickBgImg 和JoyStickImg 位置
                    {
                        // move joystick at the new touch position
                        Rect edit = JoystickBgImg.pixelInset;
                        Vector2 touchPos = tempTouch.position;
                        // Subtracting half the width and height centers each image on the touch
                        // point.
                        edit.x = touchPos.x - edit.width * 0.5f;
                        edit.y = touchPos.y - edit.height * 0.5f;
                        JoystickBgImg.pixelInset = edit;

                        edit = JoyStickImg.pixelInset;
                        edit.x = touchPos.x - edit.width * 0.5f;
                        edit.y = touchPos.y - edit.height * 0.5f;
                        JoyStickImg.pixelInset = edit;

                        JoystickS.JoystickAdjust();
                        joystickFingerId = tempTouch.fingerId;
                        JoystickBgImg.gameObject.SetActive(true);
                        JoyStickImg.gameObject.SetActive(true);

                    }
                }
                
			}
		}
	}
	/// <summary>/// 开启手指移动功能
	/// 
	/// </summary>
	public void FingerMoveEnable()
	{
		isFingerMove = true;
	}
	
	/// <summary>/// 关闭手指移动功能
	/// 
	/// </summary>
	public void FingerMoveDisable()
	{
		isFingerMove = false;
	}
    private void PlayerControllerRotate(Vector2 fingerPos)
    {
        // 根据摄像机视角和灵敏度计算旋转比例
        xScale = wFixedScale * Camera.mainCamera.fov * 0.0167f * Data.LingMinDu;

        // Upward finger motion gives a negative X rotation on the controller, and sideways motion
        // turns PlayerTran around Y.
        float _eularX = -fingerPos.y * xScale;
        float _eularY = fingerPos.x * xScale;

        GameController.playerController.Rotate(_eularX, 0, 0);
        Transform tempPlayerController = GameController.playerController.transform;
        rotateAngle = tempPlayerController.eulerAngles;
        // Roll is forced back to 0 after each pitch step.
        rotateAngle.z = 0;
        tempPlayerController.eulerAngles = rotateAngle;


        if (GameController.PlayerTran)
        {
            GameController.PlayerTran.Rotate(0, _eularY, 0);
        }

        startPosition = fingerPos;//记录现在的点击点

        // In tutorial steps 5, 11 and 14, aiming the center ray at CanShotLayerMask moves to the
        // next step and stores it under "TUTORIAL".
        if (TutorialManager.TutorialIndex == 14 || TutorialManager.TutorialIndex == 5 || TutorialManager.TutorialIndex == 11)//教程阶段需要瞄准
        {
            ray = Camera.mainCamera.ScreenPointToRay(aimSightVec3);//从摄像机发出的射线，方向和准星重合
            if (Physics.Raycast(ray, out hitRay, Mathf.Infinity, CanShotLayerMask))//射线碰撞到射击区域
            {
                TutorialManager.TutorialIndex += 1;//进入下一个教程
                PlayerPrefs.SetInt("TUTORIAL", TutorialManager.TutorialIndex);
            }
        }

        // isPressedFire is updated only on drag events, so between drags it keeps its last value.
        if (UIGameIn.isAutoShoot)//如果是开启自动开火，瞄准到指定区域就开火
        {
            ray = Camera.mainCamera.ScreenPointToRay(aimSightVec3);
            if (Physics.Raycast(ray, out hitRay, Mathf.Infinity, CanShotLayerMask))
            {
                Player.isPressedFire = true;
            }else{
				Player.isPressedFire = false;
			}
        }
    }

    void FingerGestures_OnFingerMove(DragGesture gesture)
    {
        if (!isFingerMove) return;
        if (GameController.isMouseOverUI) return;

        if (!GameController.playerController || Data.YouxiZhuangTai != Data.GState.GAME_PLAY)//非游戏阶段，角色控制器不存在
        {
            return;
        }

        // Only drags with x greater than JoyStickXMax and at most xMaxV turn the view: on an
        // 800-wide screen, that is 300 < x ≤ 750.
        if (gesture.Position.x > xMaxV || gesture.Position.x <= JoyStickXMax)
        {
            return;
        }
        PlayerControllerRotate(gesture.DeltaMove);


    }
}
