/*
 * Triggers the Shoot animation once per shot, when a shot is active, the player is in the goal and
 * AppSettings.animBlock is set.
 */
using UnityEngine;

public class PlayerShootScript : MonoBehaviour
{

	public Animator playerAnimator;
	
	// Update is called once per frame
	void Update ()
	{
		if (AppSettings.shoting && AppSettings.isInGoal && AppSettings.animBlock) {
			// Clearing animBlock first stops a second trigger; shootTarget then clears
			// AppSettings.shoting.
			AppSettings.animBlock = false;
			Invoke ("shootTarget", 0);
		}
	}

	void shootTarget ()
	{
		Debug.Log ("Shoot target");
		playerAnimator.SetTrigger ("Shoot");
		AppSettings.shoting = false;
		CancelInvoke ();
	}

	private bool IsRunAnimation ()
	{
		return playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PlayerRunAnimation");
	}
}
