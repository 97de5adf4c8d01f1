/*
 * Checks what the level button, the level clock, ad coins and the opening plane do to the scene
 * and the saved data. Each test starts from Scene.Start or Scene.StartLevel, calls the game's own
 * entry points such as OnLevelBtnClick, OnJumpButtonClick or AddPointsByAds, or runs frames with
 * Scene.Steps, and then reads found objects, tags, PlayerPrefs and label texts.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void StartGameSetsUpTheLevel()
	{
		Scene.Start();
		// Body and Medic exist before the click so the test can see that starting the level
		// destroys them.
		GameObject body = new GameObject("Body") { tag = "GangstersDeath" };
		GameObject medic = new GameObject("Medic") { tag = "Medical" };
		Data.ZengJiaZongJiShaShu(25);

		UIMenuBase._instance.OnLevelBtnClick(1);

		Assert.Equal(Data.GState.GAME_PLAY, Data.YouxiZhuangTai);
		Assert.True(UIMainMenu.instance.TutorialPanel.activeSelf);
		Assert.False(RiseSdk.Instance.IsBannerShown);
		Assert.False(body);
		Assert.False(medic);
		Assert.Equal(0f, GameController.PlayerTran.position.x);
		Assert.Null(GameObject.Find("Mine(Clone)"));
		Assert.Equal(Data.DangQianJiQiang, Data.ShiYongQiang);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Gangsters").Length);
		Assert.Equal(3, EnemyManager.EnemyNumbers);
		Assert.True(UIGameIn.instance.isTiming);
		Assert.Equal("Sergeant", Scene.Text("RankLabel"));
		Assert.Equal(5, Data.CustomWaveShu);
		Assert.Equal("0", Scene.Text("UserHeadShot"));
		Assert.True(UIGameIn.instance.jumpBtn.gameObject.activeSelf);
	}

	[Fact]
	public void SniperMineLevelPlacesAMineAndHidesTheJumpButton()
	{
		Scene.Start();
		// With tutorial index 10 the level must open without the tutorial panel.
		TutorialManager.TutorialIndex = 10;

		UIMenuBase._instance.OnLevelBtnClick(2);

		Assert.False(UIMainMenu.instance.TutorialPanel.activeSelf);
		// Positions are compared through ToString, which rounds each axis to one decimal, so small
		// float errors from rotations don't fail the test.
		Assert.Equal(new Vector3(3, 0, 3).ToString(), GameObject.Find("Mine(Clone)").transform.position.ToString());
		Assert.Equal(Data.DangQianJuJiQiang, Data.ShiYongQiang);
		Assert.Equal(1.3f, Player.ShootingInterval);
		Assert.False(UIGameIn.instance.jumpBtn.gameObject.activeSelf);
		Assert.Single(GameController.sniperBox);
	}

	[Theory]
	[InlineData(new[] { 1, 0, 0 }, 12)]
	[InlineData(new[] { 0, 0, 0 }, 12)]
	[InlineData(new[] { 0, 1, 0 }, 4)]
	[InlineData(new[] { 0, 0, 1 }, 9)]
	[InlineData(new[] { 1, 1, 0 }, 7)]
	public void WeaponIsChosenFromTheLevelsGuns(int[] guns, int expected)
	{
		Scene.Start();
		Data.BaoCunDangQianJiQiang(4);
		Data.BaoCunDangQianJujiQiang(9);
		Data.ShiYongQiang = 7;
		// Cases: the first flag alone or no flag gives 12, the second alone the 4 saved by
		// BaoCunDangQianJiQiang, the third alone the 9 saved by BaoCunDangQianJujiQiang, and first
		// plus second keeps the 7 set beforehand.
		UIMenuBase._instance.gameLevelDates[0].guns = guns;

		UIMenuBase._instance.OnLevelBtnClick(1);

		Assert.Equal(expected, Data.ShiYongQiang);
	}

	[Fact]
	public void LevelClockRunningOutFailsTheLevel()
	{
		Scene.StartLevel(1);
		GameObject oldGun = Scene.PlayerOne.WeaponObject;

		// Sixty one-second frames run the clock out; three seconds later the message is gone.
		Scene.Steps(60, 1f);

		Assert.False(UIGameIn.instance.isTiming);
		Assert.Equal(1, Data.ShiYongQiang);
		Assert.False(oldGun);
		Assert.True(Scene.PlayerOne.WeaponObject);
		Assert.Equal("Sorry! You Lost.", Scene.Text("MsgLabel"));
		Scene.Steps(3, 1f);
		Assert.Null(GameObject.Find("MsgLabel"));
	}

	[Fact]
	public void AdCoinsAreSavedAndShown()
	{
		Scene.Start();
		Data.ZengJiaZongJiShaShu(7);

		GameController.instance.AddPointsByAds("150");

		Assert.Equal(0, Data.ZongShaRenShu);
		Assert.Equal(650, PlayerPrefs.GetInt("JinBiShu"));
		Assert.Equal("Get 150 coins", Scene.Text("MsgLabel"));
		Assert.Equal("650", Scene.Text("CoinsText"));
	}

	[Fact]
	public void PlaneFliesThenDropsThePlayer()
	{
		Scene.Start();
		Transform plane = GameObject.Find("Plane").transform;
		Camera camera = GameObject.Find("PlaneCamera").GetComponent<Camera>();

		// Two seconds in, the plane is past z 1.9 with the camera still on it; one second later
		// the man has dropped and the camera sits at his CameraPoint, 3 behind the plane in z.
		Scene.Steps(4, 0.5f);
		Assert.True(plane.position.z > 1.9f);
		Assert.Same(plane, camera.transform.parent);
		Assert.NotNull(GameObject.Find("PreBlackImg"));
		Assert.Null(GameObject.Find("DropDownMan"));

		Scene.Steps(2, 0.5f);
		GameObject man = GameObject.Find("DropDownMan");
		Assert.Null(GameObject.Find("PreBlackImg"));
		Assert.NotNull(GameObject.Find("BlackImg"));
		Assert.Equal(plane.position.z - 3, man.transform.Find("CameraPoint").position.z, 3);
		Assert.Same(man.transform, camera.transform.parent);
		Assert.Equal(man.transform.Find("CameraPoint").position.ToString(), camera.transform.position.ToString());
	}

	[Fact]
	public void JumpButtonDropsThePlayerAtOnce()
	{
		Scene.Start();

		GameObject.Find("Plane").GetComponent<FlyPlane>().OnJumpButtonClick();

		Assert.NotNull(GameObject.Find("DropDownMan"));
		Assert.Equal(GameObject.Find("Plane").transform.position.ToString(), GameObject.Find("DropDownMan").transform.position.ToString());
	}
}
