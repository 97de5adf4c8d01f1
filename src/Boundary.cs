/*
 * Holds a pair of 2D vectors, both zeroed on construction, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]//编辑时可见
public class Boundary
{
	public Vector2 ZuiXiao;
	public Vector2 ZuiDa;
	public Boundary()
	{
		ZuiXiao = Vector2.zero;
		ZuiDa = Vector2.zero;
	}
}
