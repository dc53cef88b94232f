/*
 * Draws n evenly spaced divider marks across the dungeon progress bar and replaces any earlier
 * set; the marks are kept in a list so the next call can remove them first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// インフォバー：ダンジョン進行バーの区切り
/// </summary>
public partial class CommonInfoBar
{
	// 進行バーの長さ（Updateのキャラアイコン補正と同じ）
	private const float SEPARATE_BAR_WIDTH = 280;
	private const string SEPARATE_BAR_NAME = "SeparateBar";
	private const float SEPARATE_MARK_WIDTH = 2;

	private List<GameObject> m_goSeparateBarList = new List<GameObject>();

	/// <summary>
	/// 区切りをn本作る（k/nの位置、k=1..n）。前回の区切りは消す。0なら無し。
	/// </summary>
	public void CreateSeparateBar(int n)
	{
		// 前回の区切りを消す（すぐに数が合うよう親から外してから破棄）
		foreach (GameObject go in m_goSeparateBarList) {
			// Destroy only takes effect at the end of the frame, so the mark is unparented first;
			// until then it no longer counts among the bar parent's children.
			go.transform.parent = null;
			Destroy(go);
		}
		m_goSeparateBarList.Clear();

		// バーの親に付ける（バー自身のスケール＝サイズの影響を受けないように）
		Transform bar = m_spriteQuestProgressBarCanSee.transform;
		for (int k = 1; k <= n; ++k) {
			GameObject go = new GameObject(SEPARATE_BAR_NAME);
			go.transform.parent = bar.parent;
			// バー中心が0、キャラアイコンと同じく(割合 - 0.5) * 280
			go.transform.localPosition = bar.localPosition;
			// Example with n = 4: k = 1..4 gives x = -70, 0, 70, 140. The last mark sits at the
			// right end of the bar, and no mark sits at the left end (x = -140).
			Util.SetPosX(go.transform, (k / (float)n - 0.5f) * SEPARATE_BAR_WIDTH);
			go.transform.localScale = new Vector3(SEPARATE_MARK_WIDTH, bar.localScale.y, 1);
			UISprite sprite = go.AddComponent<UISprite>();
			sprite.spriteName = SEPARATE_BAR_NAME;
			m_goSeparateBarList.Add(go);
		}
	}
}
