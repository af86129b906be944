/*
 * Keeps one tank's price, lock flag and stats. Each setter below changes its field and at once
 * writes it to PlayerPrefs under the object's name plus a suffix, so Tank1's armor is saved as
 * Tank1Armor. Price and the limits are not saved; they always come from the scene.
 */
using UnityEngine;

public class TanksProperties : MonoBehaviour
{
	public int price;
	public bool locked;
	public float reloadTime, minReloadTime;
	public int armor, maxArmor, damage, maxDamage;

	// The scene's values are the defaults; this tank's saved state, keyed by its name, replaces them.
	void Awake ()
	{
		// Locked is saved as 1 or 0, and any saved value other than 1 reads as unlocked.
		locked = PlayerPrefs.GetInt(name + "Locked", locked ? 1 : 0) == 1;
		reloadTime = PlayerPrefs.GetFloat(name + "ReloadTime", reloadTime);
		armor = PlayerPrefs.GetInt(name + "Armor", armor);
		damage = PlayerPrefs.GetInt(name + "Damage", damage);
	}

	public void UnlockTank ()
	{
		locked = false;
		PlayerPrefs.SetInt(name + "Locked", 0);
	}

	public void DecreaseReloadTime (float amount)
	{
		reloadTime -= amount;
		PlayerPrefs.SetFloat(name + "ReloadTime", reloadTime);
	}

	public void IncreaseArmor (int amount)
	{
		armor += amount;
		PlayerPrefs.SetInt(name + "Armor", armor);
	}

	public void IncreaseDamage (int amount)
	{
		damage += amount;
		PlayerPrefs.SetInt(name + "Damage", damage);
	}
}
