/*
 * An inspector tool that shows one enemy's sprite animation, stats, and up to three of its actions
 * (slots 1, 2 and 5) with a sample damage or heal value. Update notices a change to enemyID by
 * comparing it with _enemyID, wraps the ID into range using the "DB - Enemy" table, and redraws
 * through SetEnemy. prevEnemy and nextEnemy only step the ID and rely on that wrap.
 */
using UnityEngine;

public class DebugEnemyCheck : MonoBehaviour {

	public UISpriteAnimation spriteAnim;
	public UILabel labelName;
	public UILabel labelParam;
	public UILabel labelSkillName1;
	public UILabel labelSkillParam1;
	public UILabel labelSkillDamage1;
	
	public UILabel labelSkillName2;
	public UILabel labelSkillParam2;
	public UILabel labelSkillDamage2;
	
	public UILabel labelSkillName3;
	public UILabel labelSkillParam3;
	public UILabel labelSkillDamage3;

	public int enemyID = 1;
	private int _enemyID = 1;

	// Use this for initialization
	void Start () {
		_enemyID = enemyID;
		SetEnemy(enemyID);
	}
	
	private void SetEnemy(int iID) {
		// Looks the enemy up by the enemyID field; every call here passes that same value as the
		// argument.
		Enemy _enemy = Enemy.ID(enemyID);

		// D2 pads the image ID to two digits, e.g. 7 gives "Enemy_07_".
		spriteAnim.namePrefix = string.Format("Enemy_{0:D2}_", _enemy._imageID);
		spriteAnim.Reset();
		
		labelName.text = _enemy.name;
		
		// One value per line after two blank lines, in the order hp, atk, def, fire, ice, light,
		// dark, infect.
		string param = "\n\n";
		param += _enemy.hp + "\n";
		param += _enemy.atk + "\n";
		param += _enemy.def + "\n";
		param += _enemy.fire + "\n";
		param += _enemy.ice + "\n";
		param += _enemy.light + "\n";
		param += _enemy.dark + "\n";
		param += _enemy.infect + "\n";
		labelParam.text = param;

		// アクション1はHPが一定以下になると使用の場合もあるが設定確認用に普通に表示する
		labelSkillName1.text = string.Empty;
		labelSkillParam1.text = string.Empty;
		labelSkillDamage1.text = string.Empty;
		EnemyAction action1 = _enemy.getAction(1);
		// An id of 0 marks an empty slot; the labels were just cleared, so no text from the
		// previous enemy is left.
		if (action1.id != 0) {
			labelSkillName1.text = action1.name;

			// Each line is built from power by type (0 to 4), then speed, target and element; a
			// type or element outside 0 to 4 adds nothing for that part.
			switch (action1.type) {
			case 0:
				labelSkillParam1.text += "\n威力：" + action1.pow + "（攻击，";
				break;
			case 1:
				labelSkillParam1.text += "\n比例：" + action1.pow + "（恢复，";
				break;
			case 2:
				labelSkillParam1.text += "\n威力：" + action1.pow + "（吸收，";
				break;
			case 3:
				labelSkillParam1.text += "\n比例：" + action1.pow + "（比例，";
				break;
			case 4:
				labelSkillParam1.text += "\n几率：" + action1.pow + "（速死，";
				break;
			}
			
			labelSkillParam1.text += action1.speed + "回，";

			// Target 0 is single, 1 is all, and any other value shows as self.
			if (action1.target == 0) {
				labelSkillParam1.text += "单体，";
			} else if (action1.target == 1) {
				labelSkillParam1.text += "全体，";
			} else {
				labelSkillParam1.text += "自己，";
			}
			
			switch (action1.element) {
			case 0:
				labelSkillParam1.text += "无属性）";
				break;
			case 1:
				labelSkillParam1.text += "火属性）";
				break;
			case 2:
				labelSkillParam1.text += "冰属性）";
				break;
			case 3:
				labelSkillParam1.text += "光属性）";
				break;
			case 4:
				labelSkillParam1.text += "暗属性）";
				break;
			}

			// Only types 0 and 2 (damage) and type 1 (heal) get a value line; types 3 and 4 leave
			// that label empty.
			if (action1.type == 0 || action1.type == 2) {
				int damage = CalcDamage(action1, _enemy);
				labelSkillDamage1.text = "\n\n样本伤害：\u3000" + damage;
			} else if (action1.type == 1) {
				int damage = CalcDamage(action1, _enemy);
				labelSkillDamage1.text = "\n\n恢复值：" + damage;
			}
		}

		// アクション2はHPが一定以下になると使用の場合もあるが設定確認用に普通に表示する
		labelSkillName2.text = string.Empty;
		labelSkillParam2.text = string.Empty;
		labelSkillDamage2.text = string.Empty;
		// Slot 2 is hidden when it has the same action id as slot 1.
		int previousId = action1.id;
		EnemyAction action2 = _enemy.getAction(2);
		if (action2.id != 0 && previousId != action2.id) {
			labelSkillName2.text = action2.name;
			
			switch (action2.type) {
			case 0:
				labelSkillParam2.text += "\n威力：" + action2.pow + "（攻击，";
				break;
			case 1:
				labelSkillParam2.text += "\n比例：" + action2.pow + "（恢复，";
				break;
			case 2:
				labelSkillParam2.text += "\n威力：" + action2.pow + "（吸收，";
				break;
			case 3:
				labelSkillParam2.text += "\n比例：" + action2.pow + "（比例，";
				break;
			case 4:
				labelSkillParam2.text += "\n几率：" + action2.pow + "（速死，";
				break;
			}
			
			labelSkillParam2.text += action2.speed + "回，";

			if (action2.target == 0) {
				labelSkillParam2.text += "单体，";
			} else if (action2.target == 1) {
				labelSkillParam2.text += "全体，";
			} else {
				labelSkillParam2.text += "自己，";
			}
			
			switch (action2.element) {
			case 0:
				labelSkillParam2.text += "无属性）";
				break;
			case 1:
				labelSkillParam2.text += "火属性）";
				break;
			case 2:
				labelSkillParam2.text += "冰属性）";
				break;
			case 3:
				labelSkillParam2.text += "光属性）";
				break;
			case 4:
				labelSkillParam2.text += "暗属性）";
				break;
			}

			if (action2.type == 0 || action2.type == 2) {
				int damage = CalcDamage(action2, _enemy);
				labelSkillDamage2.text = "\n\n样本伤害：\u3000" + damage;
			} else if (action2.type == 1) {
				int damage = CalcDamage(action2, _enemy);
				labelSkillDamage2.text = "\n\n恢复值：" + damage;
			}
		}

		// アクション5はHPが一定以下になると使用の場合もあるが設定確認用に普通に表示する
		labelSkillName3.text = string.Empty;
		labelSkillParam3.text = string.Empty;
		labelSkillDamage3.text = string.Empty;
		// This is slot 2's id even when slot 2 was hidden, so slot 5 is hidden when it matches
		// either earlier slot.
		int previousId2 = action2.id;
		EnemyAction action5 = _enemy.getAction(5);
		if (action5.id != 0 && previousId != action5.id && previousId2 != action5.id) {
			labelSkillName3.text = action5.name;

			switch (action5.type) {
			case 0:
				labelSkillParam3.text += "\n威力：" + action5.pow + "（攻击，";
				break;
			case 1:
				labelSkillParam3.text += "\n比例：" + action5.pow + "（恢复，";
				break;
			case 2:
				labelSkillParam3.text += "\n威力：" + action5.pow + "（吸收，";
				break;
			case 3:
				labelSkillParam3.text += "\n比例：" + action5.pow + "（比例，";
				break;
			case 4:
				labelSkillParam3.text += "\n几率：" + action5.pow + "（速死，";
				break;
			}
			
			labelSkillParam3.text += action5.speed + "回，";

			if (action5.target == 0) {
				labelSkillParam3.text += "单体，";
			} else if (action5.target == 1) {
				labelSkillParam3.text += "全体，";
			} else {
				labelSkillParam3.text += "自己，";
			}
			
			switch (action5.element) {
			case 0:
				labelSkillParam3.text += "无属性）";
				break;
			case 1:
				labelSkillParam3.text += "火属性）";
				break;
			case 2:
				labelSkillParam3.text += "冰属性）";
				break;
			case 3:
				labelSkillParam3.text += "光属性）";
				break;
			case 4:
				labelSkillParam3.text += "暗属性）";
				break;
			}

			if (action5.type == 0 || action5.type == 2) {
				int damage = CalcDamage(action5, _enemy);
				labelSkillDamage3.text = "\n\n样本伤害：\u3000" + damage;
			} else if (action5.type == 1) {
				int damage = CalcDamage(action5, _enemy);
				labelSkillDamage3.text = "\n\n恢复值：" + damage;
			}
		}

		// Syncing the copy stops Update from redrawing every frame.
		_enemyID = enemyID;
	}

	// Update is called once per frame
	void Update () {
		if (_enemyID != enemyID) {
			DBcsvData _DB_Enemy = CSVManager.instance.GetDBcsvData("DB - Enemy");

			if (enemyID <= 0) {
				// IDs wrap both ways: with ColumnSize 31, 0 becomes 30 and 31 becomes 1.
				enemyID = _DB_Enemy.ColumnSize - 1;
			}
			if (enemyID >= _DB_Enemy.ColumnSize) {
				enemyID = 1;
			}
			SetEnemy(enemyID);
		}
	}
	
	void prevEnemy() {
		enemyID--;
	}
	void nextEnemy() {
		enemyID++;
	}

	private int CalcDamage(EnemyAction act, Enemy enemy) {
		int _damage = 0;
		
		// For types 0 and 2, the base damage from the enemy's atk (and the matching element stat)
		// is scaled by pow percent, e.g. 200 at pow 150 gives 300. An element outside 0 to 4
		// leaves it 0.
		if (act.type == 0 || act.type == 2) {
			switch (act.element){
			case 0:
				_damage = BattleManager.instance.normalDamage(enemy.atk, 0, 0);
				break;
			case 1:
				_damage = BattleManager.instance.elementDamage(enemy.atk, enemy.fire, 0);
				break;
			case 2:
				_damage = BattleManager.instance.elementDamage(enemy.atk, enemy.ice, 0);
				break;
			case 3:
				_damage = BattleManager.instance.elementDamage(enemy.atk, enemy.light, 0);
				break;
			case 4:
				_damage = BattleManager.instance.elementDamage(enemy.atk, enemy.dark, 0);
				break;
			}
			
			_damage = (int)(_damage * act.pow / 100f);
		} else if (act.type == 1) {
			// A heal is pow percent of max HP, e.g. hp 1000 at pow 30 gives 300.
			_damage = (int)(enemy.hp * act.pow / 100f);
		}

		// Other types return 0; every result is kept within 0 to 99999.
		return Mathf.Clamp(_damage, 0, 99999);
	}
}
