/*
 * Holds the single, lazily created player state: three characters, coins, the paid total, material
 * level, the current quest, inventories and a per-character equip slot grid. Equipping goes
 * through setCharaEquipInv, which first clears the slot so the old EquipInv loses its charaId.
 * This keeps each equipped item's charaId in step with the grid.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤー情報: キャラクター、所持金、所持品、装備、進行中のクエスト
/// </summary>
public class Player {
	// 所持上限
	public const int EQUIP_INV_MAX = 100;
	public const int ITEM_INV_MAX = 100;

	private const int CHARA_NUM = 3;
	private const int EQUIP_SLOT_NUM = 2;

	// 0:noman 1:Celis 2:Lily
	private List<Character> _characters;
	private int _coin;
	private int _exCoin;
	// 課金額の合計
	private int _rmCount;
	// 0:通常 1:貴重な素材 2:奇妙な素材
	private int _compoLevel;
	private QuestInv _currentQuestInv;
	// 装備スロット [キャラID, 装備タイプ] nullは未装着
	private EquipInv[,] _charaEquipInv;
	private List<EquipInv> _equipInvList;
	private List<ItemInv> _itemInvList;

	private Player () {}

	private static Player __instance = null;
	public static Player instance {
		get {
			if (__instance == null) {
				// Character's constructor reads Player.instance, so the static is set before
				// init() creates the characters.
				__instance = new Player();
				__instance.init();
			}
			return __instance;
		}
	}

	private void init() {
		_coin = 0;
		_exCoin = 0;
		_rmCount = 0;
		_compoLevel = 0;
		_currentQuestInv = null;
		// The grid is CHARA_NUM by EQUIP_SLOT_NUM, indexed by character id and equip type (weapon
		// 0, accessory 1); ids outside these ranges throw.
		_charaEquipInv = new EquipInv[CHARA_NUM, EQUIP_SLOT_NUM];
		_equipInvList = new List<EquipInv>();
		_itemInvList = new List<ItemInv>();

		_characters = new List<Character>();
		// The list order must match the ids passed here, because characters[chara] and noman use
		// the list index as the character id.
		_characters.Add(new PlayerCharacter(0, "Noman"));
		_characters.Add(new PlayerCharacter(1, "Celis"));
		_characters.Add(new PlayerCharacter(2, "Lily"));
	}

	public List<Character> characters {
		get { return _characters; }
	}
	public Character noman {
		get { return _characters[0]; }
	}

	public int coin {
		get { return _coin; }
		set { _coin = value; }
	}
	public int exCoin {
		get { return _exCoin; }
		set { _exCoin = value; }
	}
	public void addExCoin(int c) {
		_exCoin += c;
	}

	public void AddRMCount(int rm) {
		_rmCount += rm;
		// The info bar is refreshed only when it exists; the total is kept either way.
		if (SceneManager.messageSystem != null && SceneManager.messageSystem.commonInfoBar != null) {
			SceneManager.messageSystem.commonInfoBar.SetRMCount(_rmCount);
		}
	}

	public int compoLevel {
		get { return _compoLevel; }
		set { _compoLevel = value; }
	}

	// nullはクエストなし
	public QuestInv getCurrentQuestInv() {
		return _currentQuestInv;
	}
	public void setCurrentQuestInv(QuestInv q) {
		_currentQuestInv = q;
	}

	// 装備取得 (未装着ならブランク)
	public EquipInv getCharaEquipInv(int charaId, int type) {
		EquipInv e = _charaEquipInv[charaId, type];
		return e != null ? e : EquipInv.getBlank();
	}
	// 装備 (前の装備は外れる)
	public void setCharaEquipInv(int charaId, EquipInv e) {
		// Clearing first resets the charaId of the equip that was in the slot to -1. Equipping the
		// same item again also works: it is set to -1, then back to charaId.
		setCharaBlankEquipInv(charaId, e.type);
		_charaEquipInv[charaId, e.type] = e;
		e.charaId = charaId;
	}
	// 装備を外す
	public void setCharaBlankEquipInv(int charaId, int type) {
		EquipInv old = _charaEquipInv[charaId, type];
		if (old != null) {
			old.charaId = -1;
		}
		_charaEquipInv[charaId, type] = null;
	}

	public List<EquipInv> equipInvList {
		get { return _equipInvList; }
	}
	public List<ItemInv> itemInvList {
		get { return _itemInvList; }
	}
}
