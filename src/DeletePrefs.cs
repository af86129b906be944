using UnityEngine;

public class DeletePrefs : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Wipes every saved PlayerPrefs key each time this object starts.
		PlayerPrefs.DeleteAll();
	}
}
