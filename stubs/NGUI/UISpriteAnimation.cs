// Stand-in for NGUI's UISpriteAnimation: steps the UISprite on its object through namePrefix + 0 .. frames - 1.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public int framesPerSecond = 30;
	public bool loop = true;
	// The stand-in has no atlas to count the prefix's sprites in, so the caller says how many.
	public int frames = 0;

	private bool m_bActive = true;
	private int m_iIndex = 0;
	private float m_fDelta = 0.0f;

	// 再生中か(コマが無ければ再生しない)
	public bool isPlaying
	{
		get { return m_bActive && frames > 0; }
	}

	// 最初のコマから再生し直す
	public void Reset()
	{
		m_bActive = true;
		m_iIndex = 0;
		m_fDelta = 0.0f;
		if (frames > 0)
		{
			SetSprite();
		}
	}

	void Update()
	{
		if (isPlaying == false || framesPerSecond <= 0)
		{
			return;
		}

		float fRate = 1.0f / framesPerSecond;
		m_fDelta += Time.deltaTime;
		while (m_fDelta >= fRate)
		{
			m_fDelta -= fRate;
			if (m_iIndex + 1 < frames)
			{
				++m_iIndex;
			}
			else if (loop)
			{
				m_iIndex = 0;
			}
			else
			{
				// 最後のコマで止まる
				m_bActive = false;
				break;
			}
			SetSprite();
		}
	}

	private void SetSprite()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.spriteName = namePrefix + m_iIndex;
		}
	}
}
