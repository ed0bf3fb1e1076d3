/*
 * On reaching a GoalEnd trigger while not blinking, it hides the shoot popup. If no hit was scored
 * and the run animation is playing, it also triggers StopRun.
 */
using UnityEngine;

public class PlayerStopScript : MonoBehaviour
{

	public Animator playerAnimator;
	private PlayerIdleMoveScript playerMove;
	private Animation animation;
	private bool isOver = false;
	
	void OnTriggerEnter2D (Collider2D target)
	{
		if (!transform.GetComponentInParent<Invincibility> ().blinking) {
			if (target.tag == "GoalEnd") {
				ShootPopupManager.instance.hide ();
			}
		
			if (!AppSettings.isHit && target.tag == "GoalEnd" && IsRunAnimation ()) {
				playerAnimator.SetTrigger ("StopRun");
			}
		}
	}

	private bool IsRunAnimation ()
	{
		return playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PlayerRunAnimation");
	}
}
