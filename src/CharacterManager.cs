using UnityEngine;

public class CharacterManager : MonoBehaviour
{
	public static CharacterManager Instance { get; set; }
	// The tank on show; it starts on the selected one.
	public int characterIndex;
	void Awake ()
	{
		Instance = this;
		characterIndex = PlayerPrefs.GetInt("SelectedTank", 0);
	}

	// UpgradeUI raises these after it moves, so the index follows the tank on show.
	void Start ()
	{
		EventManager.Instance.OnClickNext.AddListener(() => characterIndex++);
		EventManager.Instance.OnClickPrevious.AddListener(() => characterIndex--);
		EventManager.Instance.OnClickSelect.AddListener(() => PlayerPrefs.SetInt("SelectedTank", characterIndex));
	}
}
