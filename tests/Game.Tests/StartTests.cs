/*
 * Checks start-up: a first launch with empty prefs goes straight to MainGame in mode 2 with a
 * TutorialManager, sets begin game and a mission, and a later RootScene then loads MainMenu.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstLaunchGoesToTheTutorialAndTheNextToTheMenu()
	{
		GameScenes.Register();
		GameScenes.BuildFirstScene();
		Host.Step();

		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(2, GameManager.modeGame);
		Assert.Equal(1, PlayerPrefs.GetInt("begin game"));
		Assert.NotEqual("", PlayerPrefs.GetString("mission1"));
		Assert.NotNull(Object.FindObjectOfType(typeof(TutorialManager)));

		Host.Create<RootSceneScript>("RootScene");
		Host.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType(typeof(MainPage)));
		Assert.Empty(Host.Exceptions);
	}
}
