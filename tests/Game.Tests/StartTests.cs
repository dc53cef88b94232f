/*
 * Builds the loading and sub scenes and checks that Title loads only just after 3 s. It also
 * checks that each sub-scene and the total time were logged, the loading object was destroyed, and
 * SceneManager keeps the message system and item select view.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	// The loading scene runs to the title level, billing answering unsupported
	[Fact]
	public void LoadingReachesTitleAfterThreeSeconds()
	{
		Scene.Reset();
		LoadingMain main = StartScene.BuildLoadingScene();
		StartScene.BuildSubScene();
		Scene.Run(3f);
		Assert.Equal("", Application.loadedLevelName);
		Scene.Run(0.1f);
		Assert.Equal("Title", Application.loadedLevelName);
		foreach (string name in new[] { "Menu", "Shop", "Status", "Quest", "Laboratory", "Compo" })
			Assert.Contains(name + " : ", main.log.text);
		Assert.Contains("总经过时间 : 30", main.log.text);
		Assert.True(main == null);
		Assert.True(SceneManager.messageSystem != null && SceneManager.itemSelectView != null);
	}
}
