/*
 * Shows the Loading object and then at once swaps it for HoldToPlay, because Start sends
 * OnLevelWasLoaded to its own game object, which calls RunGame in the same frame.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour {
	public GameObject Loading;
	public GameObject HoldToPlay;

	void Awake () {
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void Start () {
		Loading.SetActive (true);
		HoldToPlay.SetActive (false);
	
		gameObject.SendMessage("OnLevelWasLoaded", Application.loadedLevel);
	}

	void OnLevelWasLoaded () {
		RunGame();
	}

	void RunGame() {
		Loading.SetActive (false);
		HoldToPlay.SetActive (true);
	}
}
