// Stand-in for NGUI's UITweener: the base of the tweens; moves tweenFactor 0 -> 1 over duration, eases it by method,
// and on reaching 1 disables itself and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	// Public fields, so Instantiate copies them as Unity does.
	public Method method = Method.Linear;
	public float duration = 1.0f;
	public float tweenFactor = 0.0f;
	// The stand-in has no time scale, so both settings run on Time.deltaTime.
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	// go のトゥイーンを取得(無ければ追加)して最初から動かす
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.duration = duration;
		comp.tweenFactor = 0.0f;
		comp.enabled = true;
		return comp;
	}

	// 時間0以下なら終了値を即座に設定(完了通知はしない)
	protected void FinishIfNoDuration()
	{
		if (duration <= 0.0f)
		{
			tweenFactor = 1.0f;
			OnUpdate(1.0f);
			enabled = false;
		}
	}

	void Update()
	{
		tweenFactor += Time.deltaTime / duration;
		if (tweenFactor >= 1.0f)
		{
			tweenFactor = 1.0f;
		}

		OnUpdate(Ease(tweenFactor));

		if (tweenFactor == 1.0f)
		{
			enabled = false;
			if (eventReceiver != null && string.IsNullOrEmpty(callWhenFinished) == false)
			{
				eventReceiver.SendMessage(callWhenFinished, this);
			}
		}
	}

	// 補間曲線(0 で 0、1 で丁度 1)
	private float Ease(float t)
	{
		if (t >= 1.0f)
		{
			return 1.0f;
		}

		switch (method)
		{
			case Method.EaseIn:
				return 1.0f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case Method.EaseOut:
				return Mathf.Sin(t * Mathf.PI * 0.5f);
			case Method.EaseInOut:
				return 0.5f - 0.5f * Mathf.Cos(t * Mathf.PI);
			case Method.BounceIn:
				return 1.0f - Bounce(1.0f - t);
			case Method.BounceOut:
				return Bounce(t);
			default:
				return t;
		}
	}

	// 跳ねて止まる曲線: t = 0.2, 0.6, 1.0 で 1 に届き、跳ね返りは (1 - t)^2 で小さくなる
	private static float Bounce(float t)
	{
		float fRest = 1.0f - t;
		return 1.0f - Mathf.Abs(Mathf.Cos(t * Mathf.PI * 2.5f)) * fRest * fRest;
	}

	// factor (補間済み 0..1) に応じて値を設定する
	protected abstract void OnUpdate(float factor);
}
