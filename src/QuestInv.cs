/*
 * Stores a running quest's id, planned finish time and floor counters; the Quest record is looked
 * up through Quest.ID on each access.
 */
using System;
using UnityEngine;

/// <summary>
/// 進行中のクエスト
/// </summary>
[Serializable()]
public class QuestInv {
	private int			_questId;
	// 終了予定時刻
	private DateTime	_finishTime;
	// 現在の階
	private int			_nowFloor;
	// 移動予定の階数
	private int			_nextFloor;
	// 目的の階
	private int			_endFloor;

	public QuestInv(int questId, DateTime finishTime) {
		_questId	= questId;
		_finishTime	= finishTime;
	}

	public Quest	quest	{
		get { return Quest.ID(_questId); }
	}
	public int		nowFloor	{
		get { return _nowFloor; }
		set { _nowFloor = value; }
	}
	public int		nextFloor	{
		get { return _nextFloor; }
		set { _nextFloor = value; }
	}
	public int		endFloor	{
		get { return _endFloor; }
		set { _endFloor = value; }
	}
	// 残り時間 (過ぎていれば負)
	public TimeSpan	timeLeft	{
		// Computed from the local DateTime.Now on every read; for example, 90 seconds before the
		// finish time it reads 00:01:30.
		get { return _finishTime - DateTime.Now; }
	}
}
