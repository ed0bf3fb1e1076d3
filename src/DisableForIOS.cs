/*
 * Awake is empty, so this leaves its GameObject as it is.
 */
using UnityEngine;

public class DisableForIOS : MonoBehaviour {

	void Awake () {
	}
}
