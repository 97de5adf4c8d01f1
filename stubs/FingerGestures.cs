// Stand-in for the FingerGestures kit, not the kit: each frame it turns a held mouse button that moved,
// or a touch that moved, into a DragGesture and raises OnFingerMove.
using UnityEngine;

public class DragGesture
{
	public Vector2 Position;
	public Vector2 DeltaMove;
}

public class FingerGestures : MonoBehaviour
{
	public static event System.Action<DragGesture> OnFingerMove;

	Vector2 lastMousePos;

	void Update()
	{
		Vector2 mouse = Input.mousePosition;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved) Raise(touch.position, touch.deltaPosition);
		}
		else if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && (mouse - lastMousePos).magnitude > 0)
			Raise(mouse, mouse - lastMousePos);
		lastMousePos = mouse;
	}

	static void Raise(Vector2 position, Vector2 delta)
	{
		if (OnFingerMove != null) OnFingerMove(new DragGesture { Position = position, DeltaMove = delta });
	}

	internal static void Clear() { OnFingerMove = null; }
}
