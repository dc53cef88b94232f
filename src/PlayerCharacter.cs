/*
 * Passes level and exp (default 1 and 0) to Character, then sets the id and name.
 */
using System;
using UnityEngine;

/// <summary>
/// プレイヤーのキャラクター: Characterに番号と名前を付ける
/// </summary>
[System.Serializable]
public class PlayerCharacter : Character {
	public PlayerCharacter (int id, string name, int level = 1, int exp = 0) : base(level, exp)
	{
		_id = id;
		_name = name;
	}
}
