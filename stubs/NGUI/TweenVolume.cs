// Stand-in for NGUI's TweenVolume: tweens the volume of the AudioSource on its object.
using UnityEngine;

public class TweenVolume : UITweener
{
	public float from = 1.0f;
	public float to = 1.0f;

	// AudioSource が無い時は自分で値を持つ
	private float m_fVolume = 1.0f;

	private float value
	{
		get
		{
			AudioSource source = GetComponent<AudioSource>();
			return (source != null) ? source.volume : m_fVolume;
		}
		set
		{
			AudioSource source = GetComponent<AudioSource>();
			if (source != null)
			{
				source.volume = value;
			}
			else
			{
				m_fVolume = value;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = from * (1.0f - factor) + to * factor;
	}

	public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
	{
		TweenVolume comp = UITweener.Begin<TweenVolume>(go, duration);
		comp.from = comp.value;
		comp.to = targetVolume;
		comp.FinishIfNoDuration();
		return comp;
	}
}
