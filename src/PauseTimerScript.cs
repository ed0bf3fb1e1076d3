/*
 * Runs a pause that lasts until the counter animation has drained. StartPause starts the drain and
 * turns on polling in Update. When the fill reaches zero, Update fades the scene out and calls
 * EndPause, which refills the counter and clears the pause state. Other code reads IsPaused and
 * IsPauseBlocked and reaches the component through GetInstance.
 */
using UnityEngine;
using System.Collections;

public class PauseTimerScript : MonoBehaviour {
	public GameObject counterCamera;
	
	public float pauseTime = 5f;//length of pause
	
	public CustomTimer timer;
	
	public bool IsPaused, IsPauseBlocked;
	
	public static PauseTimerScript instane;

	AnimatorStateInfo info;
	
	bool isUpdateCheckPause;

	// Use this for initialization
	void Start () {
		if(counterCamera == null) {
			counterCamera = GameObject.Find ("TouchdownCamera");
		}

		instane = this;

		// One second after Start, IsPauseBlocked turns true, and StartPause sets it back to false.
		StartCoroutine ("StartAtNewGamePause");
	}
	
	// Update is called once per frame
	void Update () {
		if(isUpdateCheckPause && PauseCounterAnimationScript.GetInstance().IsPauseEnded()) {
			isUpdateCheckPause= false;
			SceneFadeInOutScript.GetInstance().FadeOut();
			AppSettings.animationLoad = 1f;
			EndPause();
			IsPaused = false;
		}
	}
	
	public static PauseTimerScript GetInstance () {
		return instane;
	}
	
	public void StartPause () {
		if(AppSettings.IsGameOver) {
			return;
		}

		if(counterCamera) {
			IsPaused = true;
			IsPauseBlocked = false;
			PauseCounterAnimationScript.GetInstance().StopAnimating();
			PauseCounterAnimationScript.GetInstance().AnimatePauseBackward();
		}
		isUpdateCheckPause = true;
	}

	IEnumerator RestartPause () {
		yield return new WaitForSeconds (4.33f);
		Debug.Log ("RESTART !");
		IsPauseBlocked = true;
	}

	IEnumerator StartAtNewGamePause () {
		yield return new WaitForSeconds (1);
		IsPauseBlocked = true;
	}

	public void EndPause () {
		if(guiTexture) {
			guiTexture.enabled = false;
		}
		if(counterCamera) {
			PauseCounterAnimationScript.GetInstance().StopAnimating();
			PauseCounterAnimationScript.GetInstance().AnimatePauseForward();
		}

		// CancelInvoke with no arguments cancels every pending Invoke on this component.
		CancelInvoke();
		AppSettings.animationLoad = 1f;
		IsPaused = false;
		isUpdateCheckPause = false;
	}
}
