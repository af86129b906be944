using UnityEngine;

public class CoinManager : MonoBehaviour
{
	public static CoinManager Instance { get; set; }
	void Awake ()
	{
		Instance = this;
	}

	// The saved coin count; a new game has none.
	public int Coins
	{
		get { return PlayerPrefs.GetInt("Coins", 0); }
	}

	public void MinusCoins (int amount)
	{
		PlayerPrefs.SetInt("Coins", Coins - amount);
		EventManager.Instance.OnCoinsChanged.Invoke();
	}
}
