// Stand-in for NGUI's UISprite: a widget holding the name of its atlas sprite and its fill (nothing is drawn).
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1.0f;
}
