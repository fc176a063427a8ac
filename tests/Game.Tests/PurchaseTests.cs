/*
 * Tests the coin, diamond and heart dialogs of the shared bar. The tests trade diamonds for coins,
 * check that pack requests grant nothing until a payment result comes back, and close the heart
 * dialog that a restart without hearts opens over the pause menu. Each test registers the scenes
 * and builds the kept objects first, then taps named child buttons of a dialog and reads the
 * counts back through PlayerInfo.
 */
using UnityEngine;
using Xunit;
using Info = PlayerInfo.InfoType;

public class PurchaseTests : GameTest
{
	[Fact]
	public void CoinPackTradesDiamondsOrOpensTheDiamondDialogWhenTooFew()
	{
		// Starts with 10 diamonds and no coins. "Coin 2" is the pack the test expects to cost all
		// 10 diamonds for 1000 coins and to record one buy event.
		UniversalBarManager bar = OpenDialog("CoinDialogView", 10);

		Tap(bar.CoinDialogView, "Coin 2");
		Assert.Equal(1000, Get(Info.COIN));
		Assert.Equal(0, Get(Info.DIAMOND));
		Assert.Contains("Buy 金幣x1000 1 10", Umeng.GA.Events);

		// With no diamonds left, "Coin 1" grants nothing and opens the diamond dialog instead.
		Tap(bar.CoinDialogView, "Coin 1");
		Assert.Equal(1000, Get(Info.COIN));
		Assert.True(bar.DiamondDialogView.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DiamondPackGrantsNothingUnpaidAndDoubleOnTheFirstPaidPurchase()
	{
		// No NextResult is set yet, so each of the three taps only records a request. Diamonds and
		// the no-ads flag stay unchanged.
		UniversalBarManager bar = OpenDialog("DiamondDialogView", 0);
		bar.ShowDialogViewWithName(true, "HeartDialogView");
		Tap(bar.DiamondDialogView, "Diamond 2");
		Tap(bar.DiamondDialogView, "NoAdsBtn");
		Tap(bar.HeartDialogView, "UnlimitedHeartBtn");
		Assert.Equal(new[] { "80鑽石 60", "移除廣告 150", "無限愛心 60" }, CallBack.Requests);
		Assert.Equal(0, Get(Info.DIAMOND));
		Assert.False(PlayerInfo.INSTANCE.IsNoAdsMode());

		CallBack.NextResult = "paySuccess";
		Tap(bar.DiamondDialogView, "Diamond 2");
		// NextResult is set again before this tap, so each paid request gets its own success. The
		// asserted 190 covers both packs.
		CallBack.NextResult = "paySuccess";
		Tap(bar.DiamondDialogView, "Diamond 1");
		Assert.Equal(190, Get(Info.DIAMOND));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CloseHidesTheHeartDialogSoThePauseMenuResumes()
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		PlayerInfo.INSTANCE.SetInfo(Info.HEART, 0);
		GameManager.modeGame = 1;
		Application.LoadLevel("MainGame");
		Host.Step(2);
		Input.PressKey(KeyCode.Escape);
		Host.Step(2);
		GameState state = (GameState)Object.FindObjectOfType(typeof(GameState));
		// With no hearts, restart opens the heart dialog. While that dialog is up, the resume tap
		// leaves the pause menu open.
		Tap(state.pauseObj, "BtnRestart");
		Tap(state.pauseObj, "BtnResume");
		Assert.True(state.pauseObj.activeSelf);

		Tap(UniversalBarManager.INSTANCE.HeartDialogView, "CloseBtn");
		Tap(state.pauseObj, "BtnResume");
		Assert.False(UniversalBarManager.INSTANCE.HeartDialogView.activeSelf);
		Assert.False(state.pauseObj.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Zeroes coins, sets the diamonds, shows the named dialog and returns the bar that owns it.
	/// </summary>
	static UniversalBarManager OpenDialog(string dialog, int diamonds)
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		PlayerInfo.INSTANCE.SetInfo(Info.COIN, 0);
		PlayerInfo.INSTANCE.SetInfo(Info.DIAMOND, diamonds);
		UniversalBarManager.INSTANCE.ShowDialogViewWithName(true, dialog);
		return UniversalBarManager.INSTANCE;
	}

	static void Tap(GameObject parent, string button)
	{
		Tap(parent.transform, button);
	}

	static int Get(Info type)
	{
		return PlayerInfo.INSTANCE.GetInfo(type);
	}
}
