using UnityEngine;

public class Const
{
	// キャラクター累計経験値 (index = レベル)
	// Level 1 starts at 0 exp. Character.updateLevel climbs while _level+1 < Length, so with 52
	// entries it could reach 51: entry 51 is int.MaxValue, which no exp total reaches, and level 50
	// stays the cap. CommonInfoBar still reads entry 51 for its "next" number at level 50.
	public static readonly int[] CHARA_EXP_TABLE = {
		0, 0, 20, 60, 120, 200, 300, 420, 560, 720,
		900, 1100, 1320, 1560, 1820, 2100, 2400, 2720, 3060, 3420,
		3800, 4200, 4620, 5060, 5520, 6000, 6500, 7020, 7560, 8120,
		8700, 9300, 9920, 10560, 11220, 11900, 12600, 13320, 14060, 14820,
		15600, 16400, 17220, 18060, 18920, 19800, 20700, 21620, 22560, 23520,
		24500, int.MaxValue,
	};

	// 装備タイプ
	public const int EQUIP_TYPE_WEAPON = 0;
	public const int EQUIP_TYPE_ACCE = 1;

	// 空データ
	public const int ITEM_BLANK_ID = 0;
	public const string ITEM_BLANK_NAME = "なし";
	public const int EQUIP_BLANK_ID = 0;

	// 作成済みかどうか
	public const int EQUIP_CREATED = 1;
	public const int EQUIP_NOT_CREATED = 0;

	// EXランク (0は発生しない、最大はEQUIP_EX_POW_MAX - 1)
	public const int EQUIP_EX_POW_MIN = 1;
	public const int EQUIP_EX_POW_MAX = 8;

	// EXランク発生率(%) [compoLevel 0:通常 1:貴重な素材 2:奇妙な素材, ランク]
	public static readonly int[,] COMPO_EX_RANK = {
		{ 0,  0,  0,  0,  0,  0, 0, 0 },
		{ 0, 30, 20, 12,  8,  5, 3, 1 },
		{ 0, 50, 35, 25, 15, 10, 5, 2 },
	};

	// EXステータス名 [0:なし 1:HP 2:ATK 3:DEF, ランク]
	public static readonly string[,] EQUIP_EX_STATE_NAME = {
		{ "", "", "", "", "", "", "", "" },
		{ "", "健やかな", "丈夫な", "頑丈な", "屈強な", "強靭な", "不屈の", "不死の" },
		{ "", "鋭い", "強い", "猛る", "荒ぶる", "破壊の", "覇者の", "神殺しの" },
		{ "", "硬い", "堅い", "守りの", "堅牢な", "鉄壁の", "城塞の", "不落の" },
	};

	// EX属性名 [0:なし 1:火 2:氷 3:光 4:闇, ランク]
	public static readonly string[,] EQUIP_EX_ELEMENT_NAME = {
		{ "", "", "", "", "", "", "", "" },
		{ "", "温かい", "熱い", "炎の", "灼熱の", "業火の", "獄炎の", "太陽の" },
		{ "", "冷たい", "凍える", "氷の", "吹雪の", "氷河の", "絶対零度の", "永久凍土の" },
		{ "", "淡い", "明るい", "光の", "輝く", "聖なる", "天上の", "神々しい" },
		{ "", "暗い", "黒い", "闇の", "漆黒の", "深淵の", "冥府の", "虚無の" },
	};

	// 未作成装備の名前に付ける
	public const string EQUIP_EX_MATERIAL_NAME = "(素材)";

	// このターン以降は時間切れの行動(EnemyAction 31)になる
	public const int QUEST_TIMEUP_TURN = 100;

	// クラス情報 [キャラ 0:noman 1:Celis 2:Lily, クラス, 0:タイトル 1:説明]
	// クラス0は初期クラス。ランク0からは1と2、ランク1からは3と4に転職できる。
	public static readonly string[,,] CLASS_SKILL_INFO = {
		{
			{ "見習い", "まだ何者でもない。" },
			{ "剣士", "剣で戦う者。" },
			{ "術士", "術で戦う者。" },
			{ "騎士", "仲間を守る剣士。" },
			{ "賢者", "術を極めた者。" },
		},
		{
			{ "従者", "主に仕える者。" },
			{ "槍士", "槍で戦う従者。" },
			{ "弓士", "弓で戦う従者。" },
			{ "聖騎士", "光の加護を受けた槍士。" },
			{ "狩人", "獲物を逃さない弓士。" },
		},
		{
			{ "見習い僧侶", "祈りを学ぶ者。" },
			{ "僧侶", "傷を癒す者。" },
			{ "巫女", "神に仕える者。" },
			{ "司祭", "祈りを極めた僧侶。" },
			{ "魔女", "闇に通じた巫女。" },
		},
	};

	// ストアの商品ID
	public static readonly string[] STORE_PRODUCT_ID = {
		"crystal_10",
		"crystal_50",
		"crystal_100",
	};

	// 結晶の商品表示 [商品, 0:キャプション 1:説明 2:価格 3:個数]
	// 0..2はストアの情報で上書きされる。
	public static string[,] CRYSTAL_LABEL_ITEM = {
		{ "結晶10個", "結晶を10個購入します。", "￥100", "10" },
		{ "結晶50個", "結晶を50個購入します。", "￥480", "50" },
		{ "結晶100個", "結晶を100個購入します。", "￥900", "100" },
	};

	// アイテムタイプ (0:素材)
	public const int ITEM_TYPE_JEWEL = 3;
	public const int ITEM_TYPE_VIRUS = 4;

	// ストーリーの進行度
	public static int GAME_STEP = 0;
}
