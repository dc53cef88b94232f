	/*
	 * Shows a picked-up coin that rises at about 160 units per second, spins and fades for half a
	 * second before destroying itself, and refreshes the info bar and plays the pickup sound when
	 * it appears.
	 */
	using UnityEngine;
	
	public class CoinMove : MonoBehaviour
	{
		float fTime = 0;
		float fSpeed = 160;
		void Start()
		{
			// 徐々に消える
			Util.UITweenerPreBegin( TweenAlpha.Begin( this.gameObject, 0.5f, 0 ) );
			Util.UITweenerPreBegin( TweenScale.Begin( this.gameObject, 1.0f, Vector3.one * 2 ) );
			SceneManager.messageSystem.commonInfoBar.UpdateInfoBar();
			fSpeed += Random.Range( -10f, 10f );
			transform.Rotate( Vector3.up, Random.Range(0f,360f) );
			Util.PlaySEofGetItem();
		}
		void Update()
		{
			fTime += Time.deltaTime;
			Util.SetPosY( transform, transform.localPosition.y + fSpeed * Time.deltaTime );
			transform.Rotate( Vector3.up, 360 * Time.deltaTime * 2 );
			// Destroying at 0.5 s cuts off the one-second scale tween halfway, at roughly 1.5x.
			if( fTime > 0.5 ){ GameObject.Destroy( this.gameObject ); }
		}
	}
