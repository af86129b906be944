using UnityEngine;

/// <summary>
/// Empty Start and Update; attaching this has no effect yet.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
