// Stand-in for NGUI's UILabel: a widget holding its text and text settings (nothing is drawn).
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	public string text = "";
	public Color effectColor = Color.black;
	public Effect effectStyle = Effect.None;
	public int maxLineCount = 0;	// 0 = 制限なし
	public int lineWidth = 0;		// 0 = 制限なし
}
