/*
 * Destroys its GameObject once time seconds have passed after Start.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {

	public float time;
	void Start () {
		Destroy(gameObject, time);
	}

}
