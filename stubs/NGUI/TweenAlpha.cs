// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIWidget (label or sprite) on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1.0f;
	public float to = 1.0f;

	// ウィジェットが無い時は自分で値を持つ
	private float m_fAlpha = 1.0f;

	private float value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return (widget != null) ? widget.alpha : m_fAlpha;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
			}
			else
			{
				m_fAlpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = from * (1.0f - factor) + to * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.FinishIfNoDuration();
		return comp;
	}
}
