using System.Collections.Generic;
using Xunit;

public class DataTests
{
	static Player P { get { return Player.instance; } }

	static void Init()
	{
		Scene.Reset();
		Scene.Tables();
		Free();
	}

	// puts the characters back at level 1 with no equipment
	static void Free()
	{
		foreach (Character c in P.characters)
		{
			c.level = 1;
			c.exp = 0;
			c.setBlankEquipInv(Const.EQUIP_TYPE_WEAPON);
			c.setBlankEquipInv(Const.EQUIP_TYPE_ACCE);
		}
	}

	static EquipBonus Bonus(int hp, int atk, int exState = 0, int exPow = 0, int exElement = 0, int exElementPow = 0)
	{
		EquipBonus b = new EquipBonus();
		b.hp = hp;
		b.atk = atk;
		b.exState = exState;
		b.exStatePow = exPow;
		b.exElement = exElement;
		b.exElementPow = exElementPow;
		return b;
	}

	// Items and equipment read their rows by id after the tables load
	[Fact]
	public void ItemAndEquipRowsReadById()
	{
		Init();
		Item i = Item.ID(4);
		Assert.Equal(new object[] { 4, 2, "奇妙な茸", 3, 5, -3, 3, 1, 1, 2, 120 },
			new object[] { i.id, i.type, i.name, i.rarity, i.hp, i.atk, i.dark, i.weight, i.pick, i.infect, i.price });
		Equip e = Equip.ID(5);
		Assert.Equal(new object[] { 5, 0, "氷河の槍", 4, 5, 20, 2, 12, 1500 },
			new object[] { e.id, e.type, e.name, e.rarity, e.hp, e.atk, e.def, e.ice, e.price });
	}

	// Id 0 is the blank, an id past the table has zero fields, bonuses count repeats
	[Fact]
	public void BlankPastTableAndItemBonus()
	{
		Init();
		Assert.Equal(Const.ITEM_BLANK_NAME, Item.ID(0).name);
		Assert.Equal(Const.ITEM_BLANK_NAME, Equip.ID(0).name);
		Assert.Equal(0, Item.ID(0).atk + Equip.ID(0).atk + Equip.ID(0).price);
		Assert.Equal(new[] { -5, 60 }, new[] { Item.ID(6).infect, Item.ID(6).price });
		Item i = Item.ID(7);
		Equip e = Equip.ID(6);
		Assert.Null(i.name);
		Assert.Null(e.name);
		Assert.Equal(0, i.id + i.atk + i.price + e.id + e.atk + e.price);
		EquipBonus b = new EquipBonus();
		b.addItemBonus(new[] { 1, 4, 1 });
		Assert.Equal(new[] { 5, 1, 2, 0, 3, 3, 1, 2, 140, 0 },
			new[] { b.hp, b.atk, b.def, b.fire, b.dark, b.weight, b.pick, b.infect, b.price, b.exState });
	}

	// Enemy stats and the action of an ordinary turn
	[Fact]
	public void EnemyStatsAndNormalAction()
	{
		Init();
		Enemy e = Enemy.ID(1);
		Assert.Equal(new object[] { "スライム", 100, 20, 5, 10, 10, 1 },
			new object[] { e.name, e.hp, e.atk, e.def, e.fire, e.infect, e._imageID });
		Assert.Equal(1.5f, Enemy.ID(2)._earthHeight);
		EnemyAction a = e.getAction(1);
		Assert.Equal(new object[] { 1, 0, "体当たり", 100, 1, 0, 0 },
			new object[] { a.id, a.type, a.name, a.pow, a.speed, a.target, a.element });
		a = EnemyAction.ID(6);
		Assert.Equal(new object[] { "吸血", 2, 80, 4 }, new object[] { a.name, a.type, a.pow, a.element });
	}

	// Extra on turn % 5 % 2 == 0, boss on turn % 5 == 0, 31 from the time-up turn
	[Fact]
	public void EnemyActionByTurn()
	{
		Init();
		Enemy e = Enemy.ID(1);
		int t = Const.QUEST_TIMEUP_TURN;
		Assert.Equal(new[] { 1, 2, 1, 2, 3, 2, 3, 31, 31 },
			new List<int> { 1, 2, 3, 4, 5, 7, t - 5, t, t + 1 }.ConvertAll(n => e.getAction(n).id));
		// no extra or boss action: the normal one stays
		Enemy bat = Enemy.ID(2);
		Assert.Equal(new[] { 4, 4, 31 }, new[] { bat.getAction(2).id, bat.getAction(5).id, bat.getAction(t).id });
		Assert.Equal("時間切れ", bat.getAction(t).name);
	}

	// Normal damage spreads by the infect value around atk - def / 2
	[Fact]
	public void NormalDamageWithinSpread()
	{
		Init();
		BattleManager m = BattleManager.instance;
		UnityEngine.Random.seed = 1;
		List<int> d = new List<int>();
		for (int n = 0; n < 300; n++) d.Add(m.normalDamage(100, 20, 20));
		d.Sort();
		Assert.Equal(81, d[0]);
		Assert.Equal(98, d[299]);
		Assert.Equal(90, m.normalDamage(100, 20, 0));
		Assert.Equal(1, m.normalDamage(10, 100, 20));
		Assert.Equal(1, m.normalDamage(0, 0, 0));
	}

	// Element damage only when the attack element beats the defence; turn order
	[Fact]
	public void ElementDamageAndTurnOrder()
	{
		Init();
		BattleManager m = BattleManager.instance;
		Assert.Equal(28, m.elementDamage(100, 20, 10));
		Assert.Equal(0, m.elementDamage(100, 10, 10));
		Assert.Equal(0, m.elementDamage(100, 5, 10));
		Assert.Equal(0, m.elementDamage(100, 0, -5));
		Assert.Equal(new[] { 0, 1, 2, 3, -1, -1 }, m.actionTurn());
	}

	// The player's characters are named and gain levels by exp
	[Fact]
	public void CharactersNamedAndLevelUp()
	{
		Init();
		Assert.Equal(new[] { "Noman", "Celis", "Lily" }, P.characters.ConvertAll(c => c.name).ToArray());
		Assert.Same(P.characters[0], P.noman);
		Character lily = P.characters[2];
		try
		{
			Assert.Equal(0, lily.addExp(19));
			Assert.Equal(1, lily.addExp(1));
			Assert.Equal(2, lily.level);
			Assert.Equal(2, lily.addExp(100));
			Assert.Equal(4, lily.level);
			Assert.Equal(46, lily.addExp(1000000));
			Assert.Equal(0, lily.addExp(1000000));
			Assert.Equal(50, lily.level);
		}
		finally { Free(); }
	}

	// Weapon and accessory add to the stats; unequipping frees slot and item
	[Fact]
	public void EquipAddsAndUnequipFrees()
	{
		Init();
		Character c = P.characters[1];
		try
		{
			int hp = c.hp, atk = c.atk, def = c.def;
			EquipInv w = new EquipInv(2, -1, Const.EQUIP_CREATED, Bonus(1, 2));
			EquipInv a = new EquipInv(3, -1, Const.EQUIP_CREATED, null);
			c.setEquipInv(w);
			c.setEquipInv(a);
			Assert.Same(w, c.weapon);
			Assert.Same(a, c.acce);
			Assert.Equal(new[] { hp + 11, atk + 14, def + 2, 8, 3, 0, 0, 1 },
				new[] { c.hp, c.atk, c.def, c.fire, c.light, c.ice, c.dark, w.charaId });
			// a new weapon frees the old one
			EquipInv w2 = new EquipInv(1, -1, Const.EQUIP_CREATED, null);
			c.setEquipInv(w2);
			Assert.Equal(-1, w.charaId);
			Assert.Equal(atk + 5, c.atk);
			c.setBlankEquipInv(Const.EQUIP_TYPE_ACCE);
			Assert.Same(EquipInv.getBlank(), c.acce);
			Assert.Equal(-1, a.charaId);
			Assert.Equal(new[] { hp, def, 0 }, new[] { c.hp, c.def, c.light });
		}
		finally { Free(); }
	}

	// Composing adds the bonus and marks the material created
	[Fact]
	public void CompoEquipAddsBonusAndCreates()
	{
		Init();
		EquipInv e = new EquipInv(1);
		Assert.Equal("ショートソード" + Const.EQUIP_EX_MATERIAL_NAME, e.name);
		e.compoEquip(0, Bonus(3, 4), 1f, 1f);
		Assert.Equal(new[] { Const.EQUIP_CREATED, 3, 9 }, new[] { e.created, e.hp, e.atk });
		Assert.Equal("ショートソード", e.name);
	}

	// No ex roll at compo level 0; at level 2 certain ranks, certain ranks, re-roll and the prefixed name
	[Fact]
	public void CompoExRolls()
	{
		Init();
		EquipInv e = new EquipInv(2, -1, Const.EQUIP_NOT_CREATED, Bonus(0, 0, 2, 3, 1, 2));
		Assert.Equal("熱い猛る フレイムブレード" + Const.EQUIP_EX_MATERIAL_NAME, e.name);
		UnityEngine.Random.seed = 5;
		int r = UnityEngine.Random.Range(1, 101);
		UnityEngine.Random.seed = 5;
		e.compoEquip(0, Bonus(0, 1), 100f, 100f);
		Assert.Equal(r, UnityEngine.Random.Range(1, 101));
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { e.exState, e.exStatePow, e.exElement, e.exElementPow });
		Assert.Equal("フレイムブレード", e.name);
		// level 2: rank-1 percent 50 doubled always succeeds, powBonus 100 lifts rank 7
		P.compoLevel = 2;
		UnityEngine.Random.seed = 3;
		for (int n = 0; n < 20; n++) Assert.True(CompoManager.instance.getEx(2f));
		Assert.Equal(0, CompoManager.instance.getExPow(0f));
		e.compoEquip(2, Bonus(0, 0), 2f, 100f);
		Assert.Equal(new[] { 2, 7, 1, 7 }, new[] { e.exState, e.exStatePow, e.exElement, e.exElementPow });
		Assert.Equal("太陽の神殺しの フレイムブレード", e.name);
		e.recompoEquip(2, 2f, 0f);
		Assert.Equal(new[] { 2, 0, 1, 0 }, new[] { e.exState, e.exStatePow, e.exElement, e.exElementPow });
		e.recompoEquip(2, 0f, 100f);
		Assert.Equal(new[] { 0, 7, 0, 7 }, new[] { e.exState, e.exStatePow, e.exElement, e.exElementPow });
		P.compoLevel = 0;
		e.recompoEquip(0, 2f, 100f);
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { e.exState, e.exStatePow, e.exElement, e.exElementPow });
	}
}
