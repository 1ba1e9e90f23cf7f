// Stand-in for the NGUI 3 UI plug-in (a renderer, not rebuilt): widgets, labels, sprites, textures,
// buttons, scroll views and the UI camera. Nothing is drawn or laid out: each widget keeps what the
// scripts give it (text, font, colour, alpha, depth, sprite, texture).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public enum Crispness { OnDesktop, Always }

	public string text = "";
	public Object ambigiousFont;
	public int fontSize = 16;
	public int spacingY;
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIFont : MonoBehaviour { }

public class UIButtonColor : MonoBehaviour
{
	// A drag over the button tints it: nothing is drawn here.
	void OnDragOver() { }
}

public class UIButton : UIButtonColor { }

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}

public class UIDragScrollView : MonoBehaviour { }

public class UIScrollView : MonoBehaviour
{
	// Positions and scroll bars follow the drawn contents, which the stand-in does not have.
	public void ResetPosition() { }
	public void UpdateScrollbars(bool recalculateBounds) { }
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : UIProgressBar { }

// On the UI camera: what the first finger is over is the nearest collider on the camera's own
// layer (the UI layer) that the camera's ray meets there; over none, it is fallThrough.
public class UICamera : MonoBehaviour
{
	public static GameObject fallThrough;

	public static GameObject hoveredObject
	{
		get
		{
			RaycastHit hit;
			foreach (UICamera ui in FindObjectsOfType(typeof(UICamera)))
				if (Physics.Raycast(ui.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << ui.gameObject.layer))
					return hit.collider.gameObject;
			return fallThrough;
		}
	}

	public static bool isOverUI { get { return hoveredObject != fallThrough; } }
}
