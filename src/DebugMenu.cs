/*
 * Holds references for a debug menu: the menu root, a fade tween, the dungeon, labels for item,
 * equipment and talk-event checks, and their counters. isShow reports m_bShow, which starts false.
 */
using UnityEngine;

/// <summary>
/// Debug menu.
/// </summary>
public class DebugMenu : MonoBehaviour {
	
	public GameObject m_menu;
	public TweenAlpha m_blackFadeTween;
	
	private bool m_bShow = false;
	private bool m_bStartTap = false;
	private Player _player;
	private float m_fTapStartPosx;
	public DungeonMain dm;

	/// <summary>
	/// アイテム1行分システム作成
	/// </summary>
	public UILabel m_labelItem;
	private int m_iQuestNum = 2;
	private int m_iItemID = 0;
	private int m_iFloorNum = 1;

	/// <summary>
	/// 装備ID確認
	/// </summary>
	public UILabel m_labelEquip;
	private int m_equipID = 0;

	/// <summary>
	/// 会話イベント用デバック
	/// </summary>
	public UILabel m_labelTalkEvent1;
	public UILabel m_labelTalkEvent2;

	public bool isShow{
		get{ return m_bShow;}
	}
}
