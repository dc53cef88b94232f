/// <summary>
/// 再利用可能なシーン（ScenePoolとMainSceneを行き来する）
/// </summary>
public interface IReusable
{
	// 初回の初期化
	void Initialize();
	// プールから戻った時の再初期化
	void Reinitialize();
	// プールへ移る時の後始末
	void Cleanup();
}
