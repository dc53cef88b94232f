/*
 * Plays one pickup popup. Begin parents it, fills the text, icon and rarity frame, then starts
 * fade-out tweens on the label, icon and frame, plus a position tween from "from" to "to". When
 * the position tween ends it calls EndObject by name, and the object destroys itself.
 */
using UnityEngine;

/// <summary>
/// 宝箱から出る取得物の表示（TreasureBoxが生成する）
/// 移動しながら消えて、移動が終わったら自分を破棄する。
/// </summary>
public class GetItem : MonoBehaviour
{
	// アイコンの種類（装備はEQUIP_WEAPON+装備タイプ、アイテムはMATERIAL+アイテムタイプ）
	public enum ICON_TYPE
	{
		EQUIP_WEAPON,	// 武器
		EQUIP_ACCE,		// アクセサリ
		MATERIAL,		// アイテムタイプ0：素材
		ITEM_TYPE1,		// アイテムタイプ1
		ITEM_TYPE2,		// アイテムタイプ2
		JEWEL,			// アイテムタイプ3：ビルダーゼロ
		VIRUS,			// アイテムタイプ4：耐性カプセル
		COIN,			// コイン
		EXP,			// 経験値
	}

	public UILabel	m_labelText;
	public UISprite	m_spriteIcon;
	public UISprite	m_spriteFrame;

	private const string ICON_SPRITE_PREFIX = "GetIcon_";
	private const float  MOVE_TIME = 0.8f;

	public void Begin( GameObject parent, string text, ICON_TYPE icon, int rarity, Vector3 from, Vector3 to )
	{
		transform.parent = parent.transform;
		// Scale is reset after reparenting so the popup keeps its own size under the new parent.
		transform.localScale = Vector3.one;

		m_labelText.text = text;
		// The enum name is appended, so ICON_TYPE.COIN gives the sprite name "GetIcon_COIN".
		m_spriteIcon.spriteName = ICON_SPRITE_PREFIX + icon;
		// コイン・経験値はレアリティ無し(-1)なので枠を出さない
		if( rarity >= 0 )
		{
			m_spriteFrame.enabled = true;
			m_spriteFrame.spriteName = Util.GetRealityFrameName( rarity );
		}
		else
		{
			m_spriteFrame.enabled = false;
		}

		// fromからtoへ移動しつつ消える
		transform.localPosition = from;
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_labelText.gameObject , MOVE_TIME, 0.0f ), UITweener.Method.EaseIn );
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_spriteIcon.gameObject, MOVE_TIME, 0.0f ), UITweener.Method.EaseIn );
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_spriteFrame.gameObject, MOVE_TIME, 0.0f ), UITweener.Method.EaseIn );
		// All four tweens start together and last MOVE_TIME, so the end of the position tween is
		// also the point where the fades reach zero.
		TweenPosition tp = Util.UITweenerPreBegin<TweenPosition>( TweenPosition.Begin( gameObject, MOVE_TIME, to ), UITweener.Method.EaseOut );
		// 移動が終わったら破棄（メソッド名で呼ばれる）
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "EndObject";
	}

	private void EndObject()
	{
		GameObject.Destroy( gameObject );
	}
}
