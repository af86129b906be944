/*
 * Each test follows the same steps: start from empty saves, build the scene, and run frames. Then
 * it calls UpgradeUI's button methods directly and checks texts, enabled buttons, dialog scales,
 * the camera position or saved prefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test drives the upgrade scene as the host does. The tests share the
// engine's static state, so they stay in this one class, which xunit runs one test at a time.
public class UpgradeScreenTests
{
	/// <summary>
	/// PlayerPrefs keeps its values in a static cache and in a file, so without this, one test's
	/// coins or unlocks would carry into the next.
	/// </summary>
	public UpgradeScreenTests() => PlayerPrefs.DeleteAll();

	static UpgradeUI Open()
	{
		var ui = UpgradeScene.Build();
		// Wait(0) runs exactly one frame, because Max(1, 0) is 1. Awake and Start fire in that
		// frame, so saved values are loaded before anything is read.
		UpgradeScene.Wait(0);
		return ui;
	}

	static float Scale(SimpleAnimation dialog) => dialog.transform.localScale.x;

	[Fact]
	public void OpensOnTheSelectedTank()
	{
		PlayerPrefs.SetInt("Coins", 700);
		PlayerPrefs.SetInt("SelectedTank", 2);
		var ui = Open();
		Assert.Equal("COINS 700", ui.coinsText.text);
		Assert.Equal("reload 1.5, armor 200, damage 40", UpgradeScene.Stats(ui));
		Assert.True(ui.lockedImage.activeSelf);
		// Index 2 shows Tank2 with its scene values. Its price of 1500 is above 0, so it starts
		// locked, and with 700 coins only Buy is enabled.
		Assert.Equal("Buy", UpgradeScene.ButtonsOn(ui));
		UpgradeScene.Wait(3);
		// Tank2 stands at x = 20 * 2 = 40. Three seconds, or 180 frames, bring the camera there.
		Assert.Equal(40f, Camera.main.transform.position.x, 2);
	}

	[Fact]
	public void BrowsesWithinTheEnds()
	{
		var ui = Open();
		// Previous at index 0 stays on the first tank. Next then moves to Tank1, and after one
		// frame the camera is only partway from 0 to 20.
		ui.Previous();
		ui.Next();
		UpgradeScene.Wait(0);
		Assert.InRange(Camera.main.transform.position.x, 0.1f, 19f);
		// Two more Next calls from index 1 stop at the last tank, index 2.
		ui.Next();
		ui.Next();
		Assert.Equal("reload 1.5, armor 200, damage 40", UpgradeScene.Stats(ui));
		UpgradeScene.Wait(3);
		Assert.Equal(40f, Camera.main.transform.position.x, 2);
		ui.Previous();
		Assert.Equal("reload 1.75, armor 150, damage 30", UpgradeScene.Stats(ui));
		UpgradeScene.Wait(3);
		Assert.Equal(20f, Camera.main.transform.position.x, 2);
	}

	[Fact]
	public void BuysALockedTankWithEnoughCoins()
	{
		PlayerPrefs.SetInt("Coins", 600);
		var ui = Open();
		ui.Next();
		ui.Buy();
		Assert.Equal("Are you sure you want to buy this item for $500 ?", ui.confirmDialogText.text);
		// Tank1 costs 500, so 600 coins leave 100. Confirming unlocks it and enables Select and
		// the three upgrades.
		ui.YesConfirmBuy();
		Assert.Equal("COINS 100", ui.coinsText.text);
		Assert.Equal("Select AddReloadTime AddArmor AddDamage", UpgradeScene.ButtonsOn(ui));

		ui.Next();
		// Tank2 costs 1500, which is more than the 100 coins. The confirm that follows must buy
		// nothing.
		ui.Buy();
		UpgradeScene.Wait(1);
		Assert.Equal(1f, Scale(ui.insufficientCoinsDialogBox), 1);
		ui.YesConfirmBuy();
		ui.CloseInSufficientCoinsBox();
		UpgradeScene.Wait(1);
		Assert.Equal(0f, Scale(ui.insufficientCoinsDialogBox), 1);
		Assert.Equal("COINS 100", ui.coinsText.text);
		Assert.True(ui.lockedImage.activeSelf);

		// This rebuilds the scene from the start, so Tank1 shows as unlocked only if that unlock
		// was saved.
		ui = Open();
		ui.Next();
		Assert.False(ui.lockedImage.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void UpgradesAtThePriceOfTheTankUpToTheLimits()
	{
		PlayerPrefs.SetInt("Coins", 2000);
		PlayerPrefs.SetInt("SelectedTank", 1);
		// A saved 0 overrides the scene's lock at Awake, so Tank1 is owned without buying it.
		PlayerPrefs.SetInt("Tank1Locked", 0);
		var ui = Open();
		ui.AddReloadTime();
		Assert.Equal("Are you sure you want to buy this item for $200 ?", ui.confirmDialogText.text);
		for (int i = 0; i < 5; i++)
		{
			ui.AddReloadTime();
			ui.YesConfirmBuy();
			ui.AddArmor();
			ui.YesConfirmBuy();
			ui.AddDamage();
			ui.YesConfirmBuy();
		}
		// All three stats end at Tank1's limits of 1.25, 300 and 60, and 2000 − 400 = 1600 coins
		// were spent. Only Select stays enabled.
		Assert.Equal("reload 1.25, armor 300, damage 60", UpgradeScene.Stats(ui));
		Assert.Equal("COINS 400", ui.coinsText.text);
		Assert.Equal("Select", UpgradeScene.ButtonsOn(ui));
	}

	[Fact]
	public void CancelledPurchaseChangesNothing()
	{
		PlayerPrefs.SetInt("Coins", 1000);
		var ui = Open();
		ui.AddArmor();
		// Closing the dialog drops the pending purchase, so the later Yes leaves Tank0's values of
		// 2, 100 and 20.
		ui.CloseConfirmDialog();
		ui.YesConfirmBuy();
		Assert.Equal("reload 2, armor 100, damage 20", UpgradeScene.Stats(ui));
		Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void SelectsTheTankOnShowAndLeaves()
	{
		var ui = Open();
		ui.Next();
		ui.Select();
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedTank"));
		Assert.Equal("MainMenu", SceneManager.loadedScene);

		Open();
		// Escape is held for this one frame only.
		Host.Frame(UpgradeScene.FrameTime, KeyCode.Escape);
		Assert.Equal("MainMenu", SceneManager.loadedScene);

		Open().Shop();
		Assert.Equal("Shop", SceneManager.loadedScene);
	}

	[Fact]
	public void DialogsPopInAndOut()
	{
		var dialog = UpgradeScene.Build().confirmDialogBox;
		// The test expects the dialog to sit at 0 after Start and to grow back to this preset
		// scale of 2.
		dialog.transform.localScale = new Vector3(2f, 2f, 2f);
		UpgradeScene.Wait(0);
		Assert.Equal(0f, Scale(dialog));
		dialog.Maximize();
		UpgradeScene.Wait(1);
		Assert.Equal(2f, Scale(dialog), 1);
		dialog.Minimize();
		UpgradeScene.Wait(1);
		Assert.Equal(0f, Scale(dialog), 1);
	}

	[Fact]
	public void DeletePrefsWipesSavedProgress()
	{
		PlayerPrefs.SetInt("Coins", 500);
		PlayerPrefs.SetFloat("Tank0ReloadTime", 1.5f);
		// Loading a new scene ends the previous scene's objects, so only the components created
		// here get calls.
		SceneManager.LoadScene("Test");
		new GameObject("Wiper").AddComponent<DeletePrefs>();
		UpgradeScene.Wait(0);
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		// The default of 2 comes back, which shows the saved 1.5 was removed.
		Assert.Equal(2f, PlayerPrefs.GetFloat("Tank0ReloadTime", 2f));
	}

	[Fact]
	public void DestroyMeRemovesItsObjectAfterItsTime()
	{
		SceneManager.LoadScene("Test");
		var me = new GameObject("Shell").AddComponent<DestroyMe>();
		me.time = 1f;
		// 0.9 s is 54 frames, short of the 1 s deadline. The next 12 frames pass it.
		UpgradeScene.Wait(0.9f);
		Assert.True(me.gameObject != null);
		UpgradeScene.Wait(0.2f);
		Assert.True(me.gameObject == null);
	}

	[Fact]
	public void UIDirectionControlHoldsItsRotationWhileTheParentTurns()
	{
		SceneManager.LoadScene("Test");
		var parent = new GameObject("Tank").transform;
		parent.localRotation = new Quaternion(0f, 0.6f, 0f, 0.8f);
		var label = new GameObject("HealthBar").AddComponent<UIDirectionControl>();
		label.transform.parent = parent;
		UpgradeScene.Wait(0);
		parent.localRotation = new Quaternion(0f, 0.8f, 0f, 0.6f);
		UpgradeScene.Wait(0);
		Assert.Equal(0.6f, label.transform.rotation.y, 4);
		Assert.Equal(0.8f, label.transform.rotation.w, 4);
	}
}
