/*
 * Lazily created singleton holding battle turn rules and damage formulas; apart from the random
 * roll in normalDamage, each turn and damage method's result depends only on its arguments.
 */
using UnityEngine;

public class BattleManager {
  private static BattleManager __instance;
  private static Player _player;

  private BattleManager() {
  }
  ~BattleManager() {
  }

  public static BattleManager instance {
    get {
      return getInstance ();
    }
  }

  static BattleManager getInstance () {
    if (__instance != null) {
      return __instance;
    }

    __instance = new BattleManager ();
    // Player.instance is read once, when the single instance is first built.
    _player = Player.instance;

    return __instance;
  }

  /// <summary>
  /// １ラウンドに２回行動する判定（行動順で行動させると３～５と６～８の間でポーズが生じる為）
  /// </summary>
  public bool extraActionTurn (int turn) {
    // Turn 7 gives 7 % 5 = 2, then 2 % 2 = 0, so true; turn 3 leaves 1, so false.
    return turn % 5 % 2 == 0 ? true : false;
  }

  public bool bossActionTurn (int turn) {
    return turn % 5 == 0 ? true : false;
  }

  /// <summary>
  /// 通常ダメージ計算
  /// </summary>
  public int normalDamage (int atk, int def, int infect) {
    // The integer Random.Range excludes its upper bound: with infect 20 the roll is 0..19 and the
    // factor 0.90..1.09, so atk 100 and def 40 give 72..87.
    int damage = (int)((atk - def * (0.5d)) * ((100d + (Random.Range (0, infect) - infect * (0.5d))) * 0.01d));

    return damage > 0 ? damage : 1;
  }

  /// <summary>
  /// 属性ダメージ計算
  /// </summary>
  public int elementDamage (int atk, int atkElement, int defElement) {
    // Example atk 100, atkElement 30, defElement 10: 100 * 0.30 * 0.90 = 27, plus 30 - 10 gives
    // 47.
    return atkElement > 0 && atkElement > defElement ?
      (int)(atk * atkElement * (0.01d) * ((100 - defElement) * (0.01d))) + atkElement - defElement : 0;
  }

  /// <summary>
  /// 行動順番を配列で返す
  /// 現状3or4人の為、行動順を決める必要はない。
  /// </summary>
  public int[] actionTurn () {
    int[] actions = { 0, 1, 2, 3, -1, -1 };

    return actions;
  }
}
