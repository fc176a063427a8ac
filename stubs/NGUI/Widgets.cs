// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UISlider, UIInput,
// UIImageButton) and its font and atlas assets (UIFont, UIAtlas). They keep the state the game
// sets and reads; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor;
	public UIFont font;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public int depth;

	// No art to measure: the sprite keeps its scale.
	public void MakePixelPerfect()
	{
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIInput : MonoBehaviour
{
	public string text = "";

	// mScript.Exchange reads myInput.current.text on its own input field: the input being read
	// is this one.
	public UIInput current { get { return this; } }
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	bool mEnabled = true;

	// A disabled button shows its disabled sprite and takes no touches (its collider is off).
	public bool isEnabled
	{
		get { return mEnabled; }
		set
		{
			mEnabled = value;
			Collider col = collider;
			if (col != null) col.enabled = value;
			if (target != null) target.spriteName = value ? normalSprite : disabledSprite;
		}
	}
}
