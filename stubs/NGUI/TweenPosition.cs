// Stand-in for NGUI's TweenPosition: tweens its object's transform.localPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.zero;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1.0f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		comp.FinishIfNoDuration();
		return comp;
	}
}
