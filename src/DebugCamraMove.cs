/*
 * Controls slow motion from the primary mouse button or touch. Once the game has started,
 * cantSlowLimit seconds must pass before CanSlowTime is set. After that, a press calls FadeOut and
 * EndPause, and a release calls FadeIn and StartPause. Neither happens while an attack or a goal
 * is in progress.
 */
using UnityEngine;

public class DebugCamraMove : MonoBehaviour {

	public float speed;
	public bool requestMove;

	private float cantSlowTimer;
	public float cantSlowLimit = 1f;

	public bool canSlowTime;
	private int lastTouchCount;

	void Start () {
		ScriptManager.debugCameraMove = this;
	}
	
	void Update () {

		//can slow
		if(!AppSettings.CanSlowTime
			&& AppSettings.IsGameStarted)
		{
			cantSlowTimer += Time.deltaTime;
			if(cantSlowTimer > cantSlowLimit)
			{
				AppSettings.CanSlowTime = true;
			}
		}

		//auto move
		if(Input.GetMouseButtonDown(0)
			|| requestMove)
		{
				// GetMouseButtonDown is true for one frame only, so a press moves the object by a
				// single frame's step, while requestMove moves it every frame.
				transform.Translate(Vector3.up * Time.deltaTime * speed);					
		}

		//slo mo time
		if(Input.GetMouseButtonDown(0)
			&& AppSettings.CanSlowTime
			&& !AppSettings.isInAttack
			&& !AppSettings.isInGoal)
		{	
			SceneFadeInOutScript.GetInstance().FadeOut();
			PauseTimerScript.GetInstance().EndPause();
		}

		//restore time
		if(Input.GetMouseButtonUp(0) && AppSettings.CanSlowTime
			&& !AppSettings.isInAttack
			&& !AppSettings.isInGoal)
		{
			SceneFadeInOutScript.GetInstance().FadeIn();
			PauseTimerScript.GetInstance().StartPause();
		}
	}
}
