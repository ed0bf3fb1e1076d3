/*
 * On entering an Enemy-tagged trigger, plays the HitLeft reaction with collision and crowd sounds,
 * but only during the run animation and while the parent's Invincibility is not blinking.
 */
using UnityEngine;

public class PlayerHitLeftScript : MonoBehaviour
{

	public Animator playerAnimator;

	void OnTriggerEnter2D (Collider2D target)
	{
		if (!transform.GetComponentInParent<Invincibility> ().blinking && IsEnemy(target.tag) && IsRunAnimation ()) {
			playerAnimator.SetTrigger ("HitLeft");
			SoundManagerScript.GetInstance ().PlayCollision1 ();
			SoundManagerScript.GetInstance ().PlayCrowdAction ();
		}
	}

	private static bool IsEnemy (string tag)
	{
		return tag == "Enemy";
	}

	private bool IsRunAnimation ()
	{
		return playerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PlayerRunAnimation");
	}
}
