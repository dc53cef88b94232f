/// <summary>
/// ダンジョン関連の定数
/// </summary>
public class DungeonConst
{
	// シーン名
	public const string SCENE_NAME = "Dungeon";

	// 階層表示 {0}:ステージ {1}:フロア 例) "3-2"
	public const string FLOOR_INFO_FORMAT = "{0}-{1}";

	// ステージごとの影の角度（クエストID-1で引く、7ステージ分）
	public static readonly float[] STAGE_SHADOW_ANGLE = {
		-30.0f,
		-20.0f,
		-10.0f,
		0.0f,
		10.0f,
		20.0f,
		30.0f,
	};
}
