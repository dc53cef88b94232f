// Stand-in for NGUI's TweenScale: tweens its object's transform.localScale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from * (1.0f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.transform.localScale;
		comp.to = scale;
		comp.FinishIfNoDuration();
		return comp;
	}
}
