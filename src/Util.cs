/*
 * Static helpers shared across scenes. They cover class rank and name lookups from
 * Player.instance, sound effects through SoundManager, NGUI tween and sprite animation setup,
 * local position edits, inventory counter text and sell price, input checks and story progress
 * tests.
 */
using UnityEngine;

/// <summary>
/// 汎用処理
/// </summary>
public static class Util
{
	// SE番号
	private const int SE_DECISION = 0;
	private const int SE_CANCEL   = 1;
	private const int SE_GET_ITEM = 2;

	#region キャラクター
	/// <summary>
	/// 職業ランク 0:初期職 1:一次職(1,2) 2:二次職(3,4)
	/// </summary>
	public static int GetClassRank(int chara)
	{
		// Integer division maps class 0 to rank 0, classes 1 and 2 to rank 1, and classes 3 and 4
		// to rank 2; for example, (3 + 1) / 2 = 2.
		return (Player.instance.characters[chara].classType + 1) / 2;
	}

	/// <summary>
	/// 現在の職業名
	/// </summary>
	public static string GetClassName(int chara)
	{
		// Indexes CLASS_SKILL_INFO by character, class and column 0 (the title); chara must be 0
		// to 2 and classType 0 to 4.
		return Const.CLASS_SKILL_INFO[chara, Player.instance.characters[chara].classType, 0];
	}
	#endregion

	#region サウンド
	// 決定音
	public static void PlaySEofDecision()
	{
		PlaySE(SE_DECISION);
	}

	// キャンセル音
	public static void PlaySEofCancel()
	{
		PlaySE(SE_CANCEL);
	}

	// アイテム取得音
	public static void PlaySEofGetItem()
	{
		PlaySE(SE_GET_ITEM);
	}

	private static void PlaySE(int index)
	{
		// サウンドマネージャーが居ない場合は鳴らさない
		if (SoundManager.Instance != null) {
			SoundManager.Instance.PlaySE(index, 1.0f);
		}
	}
	#endregion

	#region NGUI
	/// <summary>
	/// Begin直後のトゥイーンから前回のコールバックを消し、補間方法を設定する
	/// </summary>
	public static T UITweenerPreBegin<T>(T tween, UITweener.Method method = UITweener.Method.Linear) where T : UITweener
	{
		// NGUI's Begin can reuse a tween already on the object, so its old receiver and callback
		// are cleared here; callers set new ones afterwards.
		tween.eventReceiver = null;
		tween.callWhenFinished = string.Empty;
		tween.method = method;
		return tween;
	}

	/// <summary>
	/// レアリティ枠のスプライト名
	/// </summary>
	public static string GetRealityFrameName(int rarity)
	{
		return "IconFrame" + rarity;
	}

	/// <summary>
	/// スプライトアニメを1回だけ再生
	/// </summary>
	public static void PlaySpriteAnim1Shot(UISprite sprite, string prefix, int n)
	{
		UISpriteAnimation anim = sprite.GetComponent<UISpriteAnimation>();
		if (anim == null) {
			anim = sprite.gameObject.AddComponent<UISpriteAnimation>();
		}
		anim.namePrefix = prefix;
		anim.frames = n;
		anim.loop = false;
		// Reset restarts the animation, so calling this on a sprite that already has one replays
		// it with the new prefix and frame count.
		anim.Reset();
	}

	/// <summary>
	/// スプライトアニメ再生中か
	/// </summary>
	public static bool IsPlayingSpriteAnim(UISprite sprite)
	{
		UISpriteAnimation anim = sprite.GetComponent<UISpriteAnimation>();
		return (anim != null && anim.isPlaying);
	}
	#endregion

	#region 座標
	public static void SetPosX(Transform t, float x)
	{
		Vector3 pos = t.localPosition;
		pos.x = x;
		t.localPosition = pos;
	}

	public static void SetPosY(Transform t, float y)
	{
		Vector3 pos = t.localPosition;
		pos.y = y;
		t.localPosition = pos;
	}

	public static void AddPosY(Transform t, float y)
	{
		Vector3 pos = t.localPosition;
		pos.y += y;
		t.localPosition = pos;
	}
	#endregion

	#region 所持数
	// 装備所持数 "所持/上限"
	public static string GetEquipCounterText()
	{
		return Player.instance.equipInvList.Count + "/" + Player.EQUIP_INV_MAX;
	}

	// アイテム所持数 "所持/上限"
	public static string GetItemCounterText()
	{
		return Player.instance.itemInvList.Count + "/" + Player.ITEM_INV_MAX;
	}

	// 売値は定価の半額
	public static int GetSellPrice(int price)
	{
		// Integer division rounds down, so a price of 15 sells for 7.
		return price / 2;
	}
	#endregion

	#region 入力
	/// <summary>
	/// Androidのバックキー（Escape）が押されたか
	/// </summary>
	public static bool IsAndroidBack(bool bPlaySE)
	{
		bool bBack = Input.GetKeyDown(KeyCode.Escape);
		if (bBack && bPlaySE) {
			PlaySEofCancel();
		}
		return bBack;
	}

	// タップされたか
	public static bool IsClick()
	{
		return Input.GetMouseButtonDown(0);
	}
	#endregion

	#region ゲーム進行
	/// <summary>
	/// ダンジョン終了ステップか（GAME_STEPは終了したダンジョンの数）
	/// bOrLater : それ以降も含める
	/// </summary>
	public static bool IsGameStepDungeonEnd(int dungeon, bool bOrLater)
	{
		if (bOrLater) {
			// Example with GAME_STEP 2: dungeon 1 gives true only when bOrLater is set, while
			// dungeon 2 gives true either way.
			return Const.GAME_STEP >= dungeon;
		}
		return Const.GAME_STEP == dungeon;
	}
	#endregion
}
