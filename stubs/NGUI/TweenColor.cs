// Stand-in for NGUI's TweenColor: tweens the color of the UIWidget (label or sprite) on its object.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	// ウィジェットが無い時は自分で値を持つ
	private Color m_color = Color.white;

	private Color value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return (widget != null) ? widget.color : m_color;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.color = value;
			}
			else
			{
				m_color = value;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = from * (1.0f - factor) + to * factor;
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		comp.FinishIfNoDuration();
		return comp;
	}
}
