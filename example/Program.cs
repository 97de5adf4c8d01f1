using System;
using UnityEngine;

// The start: builds the scene as the engine would load it, starts level 1 from the level menu,
// runs about a second of frames with a drag on the screen, and prints what the screen shows.
SceneBuilder.Build();
Host.Step();
UIMenuBase._instance.OnLevelBtnClick(1);
for (int i = 0; i < 50; i++)
{
	Host.SetMouse(new Vector2(400 + i * 2, 240), true);
	Host.Step();
}
Host.SetMouse(new Vector2(500, 240), false);
Host.Step();

int gun = Data.ShiYongQiang;
Console.WriteLine("Level " + UIMenuBase.CurrentSelectLevel + " running: " + UIGameIn.instance.isTiming + ", time " + UIGameIn.instance.TimeCount.ToString("F2") + " s");
Console.WriteLine("Weapon in use: " + gun + ", bullets " + Data.QiangZiDan[gun] + ", boxes " + Data.DanHeShangXian[gun]);
Console.WriteLine("Enemies: " + GameObject.FindGameObjectsWithTag("Gangsters").Length + " of " + EnemyManager.EnemyNumbers);
Console.WriteLine("Player facing: " + GameController.PlayerTran.eulerAngles.y.ToString("F1") + " degrees");
Console.WriteLine("Rank: " + UIGameIn.instance.RankLabel.text + ", coins: " + GameObject.Find("CoinsText").GetComponent<UILabel>().text);
