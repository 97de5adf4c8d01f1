// Stand-in for the NGUI user-interface kit, not the kit: widgets that hold their text, colour and
// sprite, and UICamera's ray cast over the widgets' screen rectangles. Nothing is drawn.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 40;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIButton : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;

	/// <summary>The active widget with a Collider whose rectangle (position ± width/2, height/2) holds the point.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		foreach (GameObject g in Host.objects.Where(o => o.activeInHierarchy).ToArray())
		{
			UIWidget w = g.GetComponent<UIWidget>();
			Collider c = g.GetComponent<Collider>();
			Vector3 p = g.transform.position;
			if (w != null && c != null && Mathf.Abs(inPos.x - p.x) <= w.width / 2f && Mathf.Abs(inPos.y - p.y) <= w.height / 2f)
			{
				lastHit = new RaycastHit { point = inPos, collider = c };
				return true;
			}
		}
		return false;
	}
}
