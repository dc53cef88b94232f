/*
 * Shows a "+ N" crystal reward: SetCount sets the label, fades the label, crystal and frame over
 * one second, and moves the object 100 units up over 0.8 s.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class GetCrystal : MonoBehaviour
{
	public UILabel  m_labelCrystalCount;
	public UISprite m_spriteCrystal;
	public UISprite m_spriteFrame;

	void Start()
	{
		Util.PlaySEofGetItem();
	}

	public void SetCount( int iCount )
	{
		float fTime = 1.0f;
		float fMoveTime = 0.8f;
		m_labelCrystalCount.text = "+ " + iCount;
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_labelCrystalCount.gameObject, fTime, 0.0f ), UITweener.Method.BounceOut );
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_spriteCrystal.gameObject	 , fTime, 0.0f ), UITweener.Method.BounceOut );
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_spriteFrame.gameObject		 , fTime, 0.0f ), UITweener.Method.BounceOut );
		TweenPosition tp = Util.UITweenerPreBegin<TweenPosition>( TweenPosition.Begin( this.gameObject, fMoveTime, this.transform.localPosition + Vector3.up * 100 ) );
		// When the move finishes, NGUI calls EndObject on this object by name, which destroys it
		// at 0.8 s, before the one-second fades end.
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "EndObject";
		tp.method = UITweener.Method.BounceOut;
	}

	void Update()
	{
	}
	
	private void EndObject()
	{
		GameObject.Destroy( this.gameObject );
	}
}
