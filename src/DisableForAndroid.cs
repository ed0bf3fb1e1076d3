/*
 * Deactivates its own GameObject as soon as Awake runs.
 */
using UnityEngine;

public class DisableForAndroid : MonoBehaviour {

	void Awake () {
		gameObject.SetActive(false);
	}
}
