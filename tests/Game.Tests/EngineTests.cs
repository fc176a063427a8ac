/*
 * Tests that check two pieces of game behaviour against the test host. One shows that coin and
 * heart counts are written to PlayerPrefs and read back by a fresh PlayerInfo. The other runs the
 * clock to show the background handler's ten-second wait.
 */
using UnityEngine;
using Xunit;

public class EngineTests : GameTest
{
	[Fact]
	public void PlayerInfoKeepsCoinsAndHeartsThroughPlayerPrefs()
	{
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.COIN, 100);
		PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.COIN, 50);
		PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.HEART, 2);

		// Nulling the private static instance makes the next INSTANCE access build a new
		// PlayerInfo. The asserts then read 150 coins (100 plus 50) and 3 hearts (after taking 2)
		// from saved prefs rather than from the old object.
		typeof(PlayerInfo).GetField("mInstance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);

		Assert.Equal(150, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		Assert.Equal(3, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART));
	}

	[Fact]
	public void BackgroundHandlerWaitsTenSecondsThenShowsTheMenuBackground()
	{
		HUDRootScript hud = Host.Create<HUDRootScript>("HUDRoot");
		hud.tag = "HUDRoot";
		hud.MainScreenBackground.SetActive(false);
		BackgroundLifeCycleHandler handler = Host.Create<BackgroundLifeCycleHandler>("Background");

		// After 9.9 s the handler still exists, since a Unity object tests false only once
		// destroyed. The extra 0.2 s crosses ten seconds, so the handler is gone and the
		// background is on.
		Host.Run(9.9f);
		Assert.True(handler);
		Assert.False(hud.MainScreenBackground.activeSelf);

		Host.Run(0.2f);
		Assert.False(handler);
		Assert.True(hud.MainScreenBackground.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
