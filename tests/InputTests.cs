/*
 * Drives the game's input handling through Host: each test sets touches or the mouse, runs frames,
 * and checks what the game stores or moves. Host.Step empties the touches once a frame ends, so
 * each set of touches is seen for one frame, and a mouse change counts as down or up for that
 * frame only. Scene.Start or Scene.StartLevel sets up the scene first, and Scene.Drag and
 * Scene.Steps run several frames at once.
 */
using UnityEngine;
using Xunit;

public class InputTests
{
	[Fact]
	public void PressAndReleasePointsAreKept()
	{
		Scene.Start();

		Host.SetTouches(new Touch(new Vector2(400, 50), TouchPhase.Began));
		Host.Step();
		Assert.Equal(new Vector2(400, 50), Data.AnXiaDian);
		Host.SetTouches(new Touch(new Vector2(420, 60), TouchPhase.Ended));
		Host.Step();
		Assert.Equal(Vector2.zero, Data.AnXiaDian);
		Assert.Equal(new Vector2(420, 60), Data.TaiQiDian);

		// The mouse gives the same two values as touches: held true makes this frame a press,
		// false a release.
		Host.SetMouse(new Vector2(300, 200), true);
		Host.Step();
		Assert.Equal(new Vector2(300, 200), Data.AnXiaDian);
		Host.SetMouse(new Vector2(310, 210), false);
		Host.Step();
		Assert.Equal(Vector2.zero, Data.AnXiaDian);
		Assert.Equal(new Vector2(310, 210), Data.TaiQiDian);
	}

	[Fact]
	public void TouchInTheCornerShowsAndHidesTheJoystick()
	{
		Scene.Start();
		GUITexture thumb = Scene.Inactive("JoystickThumb").GetComponent<GUITexture>();

		Host.SetTouches(new Touch(new Vector2(500, 100), TouchPhase.Began));
		Host.Step();
		Assert.Null(GameObject.Find("JoystickBG"));

		Host.SetTouches(new Touch(new Vector2(100, 100), TouchPhase.Began));
		Host.Step();
		// A touch at (100, 100) centres the 120-pixel background on it, 100 − 60 = 40, and the
		// 50-pixel thumb likewise, 100 − 25 = 75.
		Assert.Equal(new Rect(40, 40, 120, 120), GameObject.Find("JoystickBG").GetComponent<GUITexture>().pixelInset);
		Assert.Equal(new Rect(75, 75, 50, 50), thumb.pixelInset);
		Assert.True(thumb.gameObject.activeSelf);

		// The thumb is moved by hand so the release can be seen to put it back at (75, 75).
		thumb.pixelInset = new Rect(95, 80, 50, 50);
		Host.SetTouches(new Touch(new Vector2(120, 105), TouchPhase.Ended));
		Host.Step();
		Assert.Null(GameObject.Find("JoystickBG"));
		Assert.False(thumb.gameObject.activeSelf);
		Assert.Equal(new Rect(75, 75, 50, 50), thumb.pixelInset);

		// The joystick's finger lifted outside the corner puts it away too.
		Host.SetTouches(new Touch(new Vector2(100, 100), TouchPhase.Began));
		Host.Step();
		Host.SetTouches(new Touch(new Vector2(500, 300), TouchPhase.Ended));
		Host.Step();
		Assert.False(thumb.gameObject.activeSelf);
	}

	[Fact]
	public void DragInTheLookZoneTurnsTheView()
	{
		Scene.StartLevel(1);
		float yaw = GameController.PlayerTran.eulerAngles.y;

		Scene.Drag(400, 240, 410, 230);

		// A drag 10 pixels right and 10 pixels down in y, 240 to 230, turns both the player's yaw
		// and the controller's pitch by 10.02 degrees, checked to two decimals.
		Assert.Equal(yaw + 10.02f, GameController.PlayerTran.eulerAngles.y, 2);
		Assert.Equal(10.02f, GameController.playerController.eulerAngles.x, 2);
	}

	[Fact]
	public void NoLookOutsideTheZoneOverTheJoystickWhileDisabledOrOutsideTheGame()
	{
		Scene.StartLevel(1);
		Quaternion view = Camera.main.transform.rotation;

		// Each drag checks one case: starting left of the zone, near the right edge, over the
		// joystick background moved under the finger, with the look events disabled, and with the
		// game state set to the menu.
		Scene.Drag(200, 240, 260, 240);
		Scene.Drag(760, 240, 790, 240);
		GameObject.Find("BG").transform.position = new Vector3(500, 240, 0);
		Scene.Drag(490, 240, 520, 240);
		GameObject.Find("BG").transform.position = new Vector3(80, 80, 0);
		JoystickEvent look = GameObject.Find("JoystickEvent").GetComponent<JoystickEvent>();
		look.FingerMoveDisable();
		Scene.Drag(400, 240, 430, 240);
		look.FingerMoveEnable();
		Data.YouxiZhuangTai = Data.GState.GAME_MENU;
		Scene.Drag(400, 240, 430, 240);

		Assert.Equal(view, Camera.main.transform.rotation);
	}

	[Fact]
	public void AimingAtATargetAdvancesTheTutorialAndAutoShoots()
	{
		Scene.StartLevel(1);
		TutorialManager.TutorialIndex = 5;
		UIGameIn.isAutoShoot = true;

		// A one-pixel drag leaves the aim where it was, which moves tutorial step 5 to 6, saves it
		// under TUTORIAL, sets isPressedFire and leaves one object tagged GangstersDeath.
		Scene.Drag(400, 240, 401, 240);
		Assert.Equal(6, PlayerPrefs.GetInt("TUTORIAL"));
		Assert.True(Player.isPressedFire);
		Assert.Single(GameObject.FindGameObjectsWithTag("GangstersDeath"));

		Scene.Drag(400, 240, 430, 240);
		Assert.Equal(6, TutorialManager.TutorialIndex);
		Assert.False(Player.isPressedFire);
	}

	[Fact]
	public void DragTurnsTheOrbitCameraWithDyingInertia()
	{
		Scene.Start();
		Transform orbit = GameObject.Find("ModelCamera").transform;
		float yaw = orbit.eulerAngles.y;

		// The ten steps after the drag must add turn, and the last step must add less than the
		// drag did, so the turn goes on but slows.
		Scene.Drag(400, 240, 440, 240);
		float first = orbit.eulerAngles.y - yaw;
		Scene.Steps(10);
		float later = orbit.eulerAngles.y - yaw;
		Host.Step();

		Assert.True(first > 0);
		Assert.True(later > first);
		Assert.True(orbit.eulerAngles.y - yaw - later < first);
		Assert.Equal(5f, Vector3.Distance(orbit.position, GameObject.Find("Show3dGuns").transform.position), 0);
	}

	[Fact]
	public void OrbitPitchStaysBetweenZeroAndSixty()
	{
		Scene.Start();
		Transform orbit = GameObject.Find("ModelCamera").transform;

		// A 400-pixel drag up with 50 frames to settle must end the pitch above 50 but not past
		// 60; the drag back down ends it within 10.
		Scene.Drag(400, 400, 400, 0);
		Scene.Steps(50);
		Assert.InRange(orbit.eulerAngles.x, 0, 60);
		Assert.True(orbit.eulerAngles.x > 50);

		Scene.Drag(400, 0, 400, 400);
		Scene.Steps(50);
		Assert.InRange(orbit.eulerAngles.x, 0, 10);
	}

	[Fact]
	public void PinchZoomsWithinItsLimits()
	{
		Scene.Start();
		CameraController orbit = GameObject.Find("ModelCamera").GetComponent<CameraController>();

		Pinch(0, 600);
		Assert.Equal(2f, orbit.targetDistance);
		// This frame has no touches, so the second pinch starts after the first has ended.
		Host.Step();
		Pinch(1000, 0);
		Assert.Equal(10f, orbit.targetDistance);
	}

	/// <summary>Two fingers whose spread goes from one value to the other, 100 pixels a frame.</summary>
	static void Pinch(int from, int to)
	{
		// The loop stops at to + step so the last spread is included: 0 to 600 runs 7 frames, 1000
		// to 0 runs 11.
		int step = to > from ? 100 : -100;
		for (int spread = from; spread != to + step; spread += step)
		{
			Host.SetTouches(new Touch(new Vector2(50, 240), TouchPhase.Moved), new Touch(new Vector2(50 + spread, 240), TouchPhase.Moved));
			Host.Step();
		}
	}

	[Fact]
	public void NothingTurnsWhileTheOrbitCannotMove()
	{
		Scene.Start();
		CameraController orbit = GameObject.Find("ModelCamera").GetComponent<CameraController>();
		orbit.canMove = false;
		Quaternion view = orbit.transform.rotation;

		Scene.Drag(400, 240, 500, 300);

		Assert.Equal(view, orbit.transform.rotation);
	}

	[Fact]
	public void CountUpLabelReachesItsNumberInASecond()
	{
		Scene.Start();
		GameObject result = Scene.Inactive("Result");

		result.SetActive(true);
		// After 0.5 s the label shows 150, half of its 300; after 1.5 s it has stopped at 300.
		Host.Step(0.5f);
		Assert.Equal("150", Scene.Text("ResultCoins"));
		Host.Step(0.5f);
		Host.Step(0.5f);
		Assert.Equal("300", Scene.Text("ResultCoins"));
	}
}
