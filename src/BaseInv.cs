/*
 * Inventory base type whose list text, rarity and price are virtual defaults for subclasses to
 * override.
 */
using System;
using UnityEngine;


[System.Serializable]
public class BaseInv {
	public BaseInv() {}

	virtual public string getListStr() {
		return "test";
	}
	virtual public int rarity {
		get {
			return 0;
		}
	}
	virtual public int price {
		get {
			return 0;
		}
	}
}
