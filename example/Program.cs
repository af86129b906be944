// The start: does the host's part for the upgrade scene. Each line typed is a click on the
// button wired to that UpgradeUI method, "Escape" or "wait S"; see README.md.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

var ui = UpgradeScene.Build();
Host.Frame(UpgradeScene.FrameTime);
Show();
for (string line; (line = Console.ReadLine()?.Trim()) != null;)
{
	var click = typeof(UpgradeUI).GetMethod(line, Type.EmptyTypes);
	if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
		UpgradeScene.Wait(seconds);
	else if (line == "Escape")
		Host.Frame(UpgradeScene.FrameTime, KeyCode.Escape);
	else if (click != null && click.DeclaringType == typeof(UpgradeUI))
	{
		// A button that is not interactable takes no click. Half a second follows, a player's pace.
		if (UpgradeScene.Buttons(ui).All(b => b.name != line || b.interactable))
			click.Invoke(ui, null);
		UpgradeScene.Wait(0.5f);
	}
	else
	{
		Console.WriteLine("unknown: " + line);
		continue;
	}
	if (SceneManager.loadedScene != "Upgrade")
	{
		Console.WriteLine("scene loaded: " + SceneManager.loadedScene);
		return;
	}
	Show();
}

void Show()
{
	Console.WriteLine(ui.coinsText.text + " | " + UpgradeScene.Stats(ui) + (ui.lockedImage.activeSelf ? " | LOCKED" : ""));
	Console.WriteLine("buttons on: " + UpgradeScene.ButtonsOn(ui));
	Console.WriteLine($"confirm dialog {ui.confirmDialogBox.transform.localScale.x:0.00} \"{ui.confirmDialogText.text}\""
		+ $" | insufficient coins dialog {ui.insufficientCoinsDialogBox.transform.localScale.x:0.00}"
		+ $" | camera x {Camera.main.transform.position.x:0.0}");
}
