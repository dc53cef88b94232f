// Stand-in for NGUI's UIWidget: the base of labels and sprites, holding colour, alpha and pivot (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	// Public fields, so Instantiate copies them as Unity does.
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	// 透明度は color.a そのもの
	public float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}
}
