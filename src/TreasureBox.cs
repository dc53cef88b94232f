/*
 * Plays a treasure-box reward sequence for a quest floor. Begin fills three index-aligned lists
 * (label text, icon type, rarity) from the floor's item or equip treasure, coin and exp, picks the
 * box sprites and starts the fade-in. Update then calls the current phase delegate, and each phase
 * waits on a tween factor or on m_fTime before handing over to the next. Phases run fade-in, open,
 * one GetItem per list entry, fade-out, then stop, after which IsRunning returns false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引数で贈られてきたQuestFloorIDによって，宝箱の中身を決める。
/// 宝箱の画像も変える。
/// </summary>
public class TreasureBox : MonoBehaviour
{
	delegate void UpdatePhase();
	
	/// <summary>
	/// Zero-length TweenAlpha.Begin calls hide each sprite at once while keeping its tween, whose
	/// tweenFactor the phases read later. The shadow is looked up by global name, not as a child.
	/// </summary>
	void Awake()
	{
		// 座標系の取得
		m_v3BeginPosition = transform.FindChild( BEGIN_POSITION_OBJ ).localPosition;
		m_v3EndPosition   = transform.FindChild( END_POSITION_OBJ ).localPosition;
		// 宝箱系の取得
		m_taTreasureNotOpen = TweenAlpha.Begin( transform.FindChild( TREASURE_NOTOPEN ).gameObject, 0, 0 );
		m_spriteNotOpen     = m_taTreasureNotOpen.GetComponent<UISprite>();
		m_taTreasureOpened  = TweenAlpha.Begin( transform.FindChild( TREASURE_OPENED ).gameObject, 0, 0 );
		m_spriteOpened      = m_taTreasureOpened.GetComponent<UISprite>();
		m_spriteBoxShadow = GameObject.Find( "TreasureBoxShadow" ).GetComponent<UISprite>();
		TweenAlpha.Begin( m_spriteBoxShadow.gameObject, 0, 0 );
		//右矢印
		m_spriteRightArrow  = transform.FindChild("RightArrow/Sprite").GetComponent<UISprite>();
		
	}

	// Update is called once per frame
	void Update()
	{
		m_fTime+=Time.deltaTime;
		// Time is added before the phase runs, so the first frame after a switch already sees
		// m_fTime above zero.
		if( m_updatePhaseFunc != null ){ m_updatePhaseFunc(); }
	}
	
	public TreasureBox Begin( int iQuestFloorID )
	{
		// クエスト内容から宝箱の中身を決定する
		QuestFloor questFloor = QuestFloor.ID( iQuestFloorID );
		Treasure   treasure   = questFloor.treasure;
		m_strDrawTextList.Clear();
		m_iconTypeList.Clear();
		m_iRealityList.Clear();
		// A zero count skips the item/equip entry; otherwise a nonzero itemId picks the item, else
		// the equip.
		if( treasure.num != 0 ){
			if( questFloor.treasure.itemId != 0 )
			{
				// アイテムが宝
				m_strDrawTextList.Add( treasure.item.name + " × " + treasure.num );
				// Icon type is an offset from the base enum value by the item's type, so type 2
				// gives the value two past MATERIAL.
				m_iconTypeList.Add( GetItem.ICON_TYPE.MATERIAL + treasure.item.type );
				m_iRealityList.Add( treasure.item.rarity );
			}
			else
			{
				// 装備
				m_strDrawTextList.Add( treasure.equip.name + Const.EQUIP_EX_MATERIAL_NAME + " × " + treasure.num );
				m_iconTypeList.Add( GetItem.ICON_TYPE.EQUIP_WEAPON + treasure.equip.type );
				m_iRealityList.Add( treasure.equip.rarity );
			}
		}
		if( questFloor.coin != 0 )
		{
			// コインが宝
			m_strDrawTextList.Add( "" + questFloor.coin );
			m_iconTypeList.Add( GetItem.ICON_TYPE.COIN );
			// Coin and exp carry -1 in place of a rarity so all three lists stay the same length.
			m_iRealityList.Add( -1 );
		}
		if( questFloor.exp != 0 )
		{
			// 経験値が宝
			m_strDrawTextList.Add( "" + questFloor.exp );
			m_iconTypeList.Add( GetItem.ICON_TYPE.EXP );
			m_iRealityList.Add( -1 );
		}
		
		// With nothing to give, the phase is cleared and IsRunning is false at once, though the
		// box is still shown.
		if( m_strDrawTextList.Count != 0 )
		{
			int iBoxColor = 0;
			if     ( treasure.equipId != 0 ){ iBoxColor = 1; }// 装備
			else if( treasure.item.type == Const.ITEM_TYPE_JEWEL || treasure.item.type == Const.ITEM_TYPE_VIRUS ){ iBoxColor = 2; }//ビルダーゼロ，耐性カプセル
			else{ iBoxColor = 0;/*その他*/}
			// For an equip treasure this gives "Treasure1_0" for the closed box and "Treasure1_1"
			// for the open one.
			m_spriteNotOpen.spriteName = "Treasure" + iBoxColor + "_0";
			m_spriteOpened .spriteName = "Treasure" + iBoxColor + "_1";
			// Only the closed box and the half-alpha shadow fade in; with ignoreTimeScale off,
			// these tweens follow Time.timeScale.
			TweenAlpha.Begin( m_taTreasureOpened   .gameObject, 0.3f, 0 ).ignoreTimeScale = false;
			TweenAlpha.Begin( m_taTreasureNotOpen  .gameObject, 0.3f, 1 ).ignoreTimeScale = false;
			TweenAlpha.Begin( m_spriteBoxShadow.gameObject, 0.3f, 0.5f ).ignoreTimeScale = false;
			ChangeUpdatePhaseFunc( UpdatePhaseBegin );
		}
		else
		{
			ChangeUpdatePhaseFunc( null );
		}
		//ダンジョン進行度にあわせて影の角度を調整
		int iQuestFloorId = Player.instance.getCurrentQuestInv().quest.id;
		// The shadow-angle table index is the quest id minus one, held to 0..6: id 1 gives 0, id
		// 12 gives 6.
		iQuestFloorId     = Mathf.Clamp(iQuestFloorId - 1, 0, 6);
		float fAngle = DungeonConst.STAGE_SHADOW_ANGLE[iQuestFloorId];
		SetShadowAngle(fAngle);
		
		Show();
		return this;
	}
	private void UpdatePhaseBegin()
	{
		// Waits until the closed box has fully faded in.
		if( m_taTreasureNotOpen.tweenFactor == 1 )
		{
			TweenAlpha.Begin( m_taTreasureNotOpen.gameObject, 0.3f, 1 ).ignoreTimeScale = false;
			// The open sprite fades in over the closed one to show the box opening.
			TweenAlpha.Begin( m_taTreasureOpened.gameObject, 0.3f, 1 ).ignoreTimeScale = false;
			ChangeUpdatePhaseFunc( UpdatePhaseOpenBox );
		}
	}
	private void UpdatePhaseOpenBox()
	{
		if( m_taTreasureOpened.tweenFactor == 1 )
		{
			ChangeUpdatePhaseFunc( UpdatePhaseGetItem );
			m_iGetCount = 0;
		}
	}
	/// <summary>
	/// After each spawn m_fTime is set to -0.8, so entries appear 0.8 s apart. The first appears on
	/// the first frame of this phase.
	/// </summary>
	private void UpdatePhaseGetItem()
	{
		if( m_iGetCount < m_strDrawTextList.Count )
		{
			if( m_fTime > 0 )
			{
				//ちゃんとミリ秒で計測するのはここだけでよさそう
				GetItem getItem = ((GameObject)Instantiate( m_prefGetItem )).GetComponent<GetItem>();
				getItem.Begin( gameObject, m_strDrawTextList[m_iGetCount], m_iconTypeList[m_iGetCount], m_iRealityList[m_iGetCount], m_v3BeginPosition, m_v3EndPosition );
				m_iGetCount++;
				m_fTime = -m_fGetItemGapTime;
				Util.PlaySEofGetItem();
			}
		}
		else
		{
			// Counting from -0.8 after the last spawn, the fade-out starts about 1.6 s later.
			if( m_fTime > 0.8f )
			{
				TweenAlpha.Begin( m_taTreasureNotOpen.gameObject , 0.3f, 0 ).ignoreTimeScale = false;
				TweenAlpha.Begin( m_taTreasureOpened.gameObject  , 0.3f, 0 ).ignoreTimeScale = false;
				TweenAlpha.Begin( m_spriteBoxShadow.gameObject    , 0.3f, 0 ).ignoreTimeScale = false;
				ChangeUpdatePhaseFunc( UpdatePhaseEnd );
			}
		}
	}
	private void UpdatePhaseEnd()
	{
		// Stops once the open box has faded out, which makes IsRunning false.
		if( m_taTreasureOpened.tweenFactor == 1 )
		{
			ChangeUpdatePhaseFunc( null );
		}
	}
	/// <summary>
	/// Every phase switch resets m_fTime, so each phase times itself from zero.
	/// </summary>
	private void ChangeUpdatePhaseFunc( UpdatePhase updatePhase )
	{
		m_updatePhaseFunc = updatePhase;
		m_fTime = 0;
	}
	public bool IsRunning()
	{
		return !(m_updatePhaseFunc == null);
	}
	public void Hide()
	{
		HideArrow();
		gameObject.SetActive( false );
	}
	public void Show()
	{
		gameObject.SetActive( true );
	}
	public void ShowArrow(int iRank)
	{
		UnityEngine.Color col = UnityEngine.Color.white;
		// Rank 1 is red and 2 is yellow; 0 and any other value get light blue.
		switch(iRank)
		{
			case 0://D
			default:
				col = new Color(0,0.5f,1);
				break;
			case 1://C
				col = UnityEngine.Color.red;
				break;
			case 2://B
				col = UnityEngine.Color.yellow;
				break;
		}
		
		// The 0.01 s tween applies the colour almost at once.
		Util.UITweenerPreBegin( TweenColor.Begin( m_spriteRightArrow.gameObject, 0.01f ,col ) );
		m_spriteRightArrow.gameObject.SetActive( true );
	}
	public void HideArrow()
	{
		m_spriteRightArrow.gameObject.SetActive( false );
	}
	public void SetShadowAngle(float fAngle)
	{
		m_spriteBoxShadow.enabled = false;
	}
	
	private const string        BEGIN_POSITION_OBJ = "TreasureLabelBeginPosition";
	public  const string        END_POSITION_OBJ   = "TreasureLabelEndPosition";
	private Vector3 m_v3BeginPosition;
	private Vector3 m_v3EndPosition;
	private const string        TREASURE_NOTOPEN = "TreasurBox/TreasureBoxNotOpen";
	private const string        TREASURE_OPENED  = "TreasurBox/TreasureBoxOpened";
	private TweenAlpha          m_taTreasureNotOpen;
	private UISprite            m_spriteNotOpen;
	private TweenAlpha          m_taTreasureOpened;
	private UISprite            m_spriteOpened;
	private UISprite            m_spriteBoxShadow;
	private float               m_fTime;
	private UpdatePhase         m_updatePhaseFunc;
	private int                 m_iGetCount;
	private List<string>        m_strDrawTextList = new List<string>();
	private List<int>           m_iRealityList    = new List<int>();
	private List<GetItem.ICON_TYPE> m_iconTypeList = new List<GetItem.ICON_TYPE>();
	private float               m_fGetItemGapTime  = 0.8f;
	public GameObject           m_prefGetItem;
	
	private UISprite            m_spriteRightArrow;
	
}
