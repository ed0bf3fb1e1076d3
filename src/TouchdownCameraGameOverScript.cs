/*
 * Hides this object on the first frame the game is over.
 */
using UnityEngine;

public class TouchdownCameraGameOverScript : MonoBehaviour {

	void Update () 
	{
		if (AppSettings.IsGameOver) 
		{
			gameObject.SetActive (false);
		}
	}
}
