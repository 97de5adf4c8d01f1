using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene, started as the engine starts it.</summary>
static class Scene
{
	public static void Start()
	{
		SceneBuilder.Build();
		Host.Step();
	}

	/// <summary>Starts a level from the level menu and lets the weapon's draw end.</summary>
	public static void StartLevel(int level)
	{
		Start();
		UIMenuBase._instance.OnLevelBtnClick(level);
		Steps(30);
	}

	public static void Steps(int count, float deltaTime = 0.02f)
	{
		for (int i = 0; i < count; i++) Host.Step(deltaTime);
	}

	public static void Drag(float fromX, float fromY, float toX, float toY)
	{
		Host.SetMouse(new Vector2(fromX, fromY), false);
		Host.Step();
		Host.SetMouse(new Vector2(fromX, fromY), true);
		Host.Step();
		Host.SetMouse(new Vector2(toX, toY), true);
		Host.Step();
		Host.SetMouse(new Vector2(toX, toY), false);
		Host.Step();
	}

	public static GameObject Inactive(string name)
	{
		return GameObject.Find("Scene").transform.Find(name).gameObject;
	}

	public static string Text(string labelName)
	{
		return GameObject.Find(labelName).GetComponent<UILabel>().text;
	}

	public static Player PlayerOne { get { return GameObject.Find("_Player").GetComponent<Player>(); } }
}
