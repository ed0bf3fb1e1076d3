/*
 * Ends the run when this trigger touches an object tagged Enemy, then glides the camera toward the
 * fight animation. On a restarted level, 2 s after Start it turns on the parent's Invincibility
 * blinking and disables this collider. Otherwise Start stops the blinking and enables the collider
 * at once.
 */
using UnityEngine;

public class PlayerGameOverTriggerScript : MonoBehaviour
{

	public Animator playerAnimator;
	public GameObject fightAnimation;
	private bool isCameraCentering = false;
	public GameObject pauseTimer;
	public bool isDead = false;

	void Start ()
	{
		if (AppSettings.IsLevelRestarted) {
			Invoke ("EnableInvincibility", 2);
		} else {
			transform.GetComponentInParent<Invincibility> ().disableBlinking ();
			GetComponent<CircleCollider2D> ().enabled = true;
		}

		fightAnimation = GameObject.Find ("Fight");
	}

	void Update ()
	{
		if (isCameraCentering) {
			// Targets 4 units above the fight animation at the camera's own depth, closing
			// 5×deltaTime of the gap each frame.
			Vector3 end = fightAnimation.transform.position + new Vector3 (0, 4, Camera.main.transform.position.z - fightAnimation.transform.position.z);
			Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, end, 5 * Time.deltaTime);
		}		
	}

	void EnableInvincibility ()
	{
		transform.GetComponentInParent<Invincibility> ().blinking = true;
		GetComponent<CircleCollider2D> ().enabled = false;
	}


	void OnTriggerEnter2D (Collider2D target)
	{
		// isDead makes this run once. The parent object is deactivated, the arrow is parked off
		// screen, and the other camera scripts are disabled so only the centering here moves the
		// camera.
		if (target.tag == "Enemy" && !isDead) {
			AppSettings.IsGameOver = true;			
			AppSettings.EndLevel = true;
			SoundManagerScript.GetInstance ().StopMenuTheme ();
			AppSettings.arrow.transform.position = new Vector3 (-100.0f, 100.0f, AppSettings.arrow.transform.position.z);
			transform.parent.gameObject.SetActive (false);
			fightAnimation.transform.position = transform.position + new Vector3 (0, 0, -2.0f);
			fightAnimation.SetActive (true);
			SoundManagerScript.GetInstance ().PlayWooBooDoo ();
			target.gameObject.SetActive (false);
			Camera.main.GetComponent<CameraFollowScript> ().enabled = false;
			Camera.main.GetComponent<DebugCamraMove> ().enabled = false;
			Camera.main.GetComponent<PlayerIdleMoveScript> ().enabled = false;
			CameraDeathCenterScript.GetInstance ().StartCenter ();
			isCameraCentering = true;
			isDead = true;
		}
	}

}
