using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The upgrade scene as Unity would load it: its objects with the values saved in it.
public static class UpgradeScene
{
	public const float FrameTime = 1f / 60f;

	// Loads the scene anew; its first frame has not run yet, so fields can still be set.
	public static UpgradeUI Build()
	{
		SceneManager.LoadScene("Upgrade");
		new GameObject("EventManager").AddComponent<EventManager>();
		new GameObject("CoinManager").AddComponent<CoinManager>();
		new GameObject("CharacterManager").AddComponent<CharacterManager>();
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 1, -10);

		var ui = new GameObject("UpgradeUI").AddComponent<UpgradeUI>();
		ui.tanks = new[]
		{
			Tank(0, 0, 2f, 1.5f, 100, 200, 20, 40),
			Tank(1, 500, 1.75f, 1.25f, 150, 300, 30, 60),
			Tank(2, 1500, 1.5f, 1f, 200, 400, 40, 80),
		};
		ui.coinsText = Label("Coins");
		ui.ReloadTimeText = Label("ReloadTime");
		ui.ArmorText = Label("Armor");
		ui.DamageText = Label("Damage");
		ui.confirmDialogText = Label("ConfirmText");
		// Each button is named after the UpgradeUI method it calls.
		ui.selectButton = Press("Select");
		ui.buyButton = Press("Buy");
		ui.AddReloadTimeBT = Press("AddReloadTime");
		ui.AddArmorBT = Press("AddArmor");
		ui.AddDamageBT = Press("AddDamage");
		ui.lockedImage = new GameObject("LockedImage");
		ui.confirmDialogBox = Dialog("ConfirmDialog");
		ui.insufficientCoinsDialogBox = Dialog("InsufficientCoinsDialog");
		ui.priceForUpgrade = 100;
		return ui;
	}

	// Runs frames for that many seconds, one at least.
	public static void Wait(float seconds)
	{
		for (int i = 0; i < System.Math.Max(1, (int)System.Math.Round(seconds / FrameTime)); i++)
			Host.Frame(FrameTime);
	}

	// What the player reads: the stat texts, and the buttons that take a click.
	public static string Stats(UpgradeUI ui) =>
		"reload " + ui.ReloadTimeText.text + ", armor " + ui.ArmorText.text + ", damage " + ui.DamageText.text;

	public static string ButtonsOn(UpgradeUI ui) => string.Join(" ", Buttons(ui).Where(b => b.interactable).Select(b => b.name));

	public static Button[] Buttons(UpgradeUI ui) => new[] { ui.selectButton, ui.buyButton, ui.AddReloadTimeBT, ui.AddArmorBT, ui.AddDamageBT };

	static TanksProperties Tank(int index, int price, float reloadTime, float minReloadTime, int armor, int maxArmor, int damage, int maxDamage)
	{
		var tank = new GameObject("Tank" + index).AddComponent<TanksProperties>();
		tank.transform.position = new Vector3(20 * index, 0, 0);
		tank.price = price;
		tank.locked = price > 0;
		tank.reloadTime = reloadTime;
		tank.minReloadTime = minReloadTime;
		tank.armor = armor;
		tank.maxArmor = maxArmor;
		tank.damage = damage;
		tank.maxDamage = maxDamage;
		return tank;
	}

	static Text Label(string name) => new GameObject(name).AddComponent<Text>();

	static Button Press(string name) => new GameObject(name).AddComponent<Button>();

	static SimpleAnimation Dialog(string name)
	{
		var dialog = new GameObject(name).AddComponent<SimpleAnimation>();
		dialog.killOnStart = true;
		return dialog;
	}
}
