/*
 * Holds shared UnityEvents that other scripts invoke or subscribe to through a static instance
 * that is set in Awake.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
	public static EventManager Instance { get; set; }
	void Awake ()
	{
		// Each EventManager that awakes overwrites Instance, so the last one to awake wins.
		Instance = this;
	}
	public UnityEvent OnHealthFinished, OnPlayerDead, OnKilledEnemy, OnGamePaused, OnGameOver, OnGameUnpaused, OnFire, On80Bought, On180Bought, On300Bought, On550Bought, On1200Bought, OnRemoveAds, OnWatchedAdForCoins, OnWatchedAdToContinue, OnWatchedAdToDoubleScore, OnClickNext, OnClickPrevious, OnClickSelect, OnCoinsChanged, OnScoreChanged, OnKillsChanged;
}
