/*
 * Marks the level as restarted when this object starts.
 */
using UnityEngine;

public class StartGameScript : MonoBehaviour {

	void Start () {
		AppSettings.IsLevelRestarted = true;
	}
}
