/*
 * Shows a tutorial popup that freezes the game by setting Time.timeScale to 0, and restores the
 * cached scale on hide; hide relies on show having run first, because the cache starts at 0.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorialPopupManager : MonoBehaviour {

	public GameObject popup;

	public static TutorialPopupManager instance;

	float timeScaleCache;

	void Start()
	{
		popup.SetActive (false);

		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	}

	public void show()
	{
		Debug.Log ("Show tut pop up manager");
		timeScaleCache = Time.timeScale;	
		Time.timeScale = 0;
		popup.SetActive(true);
	}

	public void hide()
	{
		popup.SetActive (false);
		Time.timeScale = timeScaleCache;
	}

}
