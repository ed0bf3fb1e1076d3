/*
 * On entering an Enemy-tagged trigger during the run animation and while not blinking, plays a
 * push or spin to the left plus collision and crowd sounds.
 */
using UnityEngine;

public class PlayerPushSpinLeftScript : MonoBehaviour
{

	public Animator playerAnimator;

	void OnTriggerEnter2D (Collider2D target)
	{
		if (!transform.GetComponentInParent<Invincibility> ().blinking && IsEnemy(target.tag) && IsRunAnimation ()) {
			// Random.Range(0, 10) gives 0–9, so 6–9 push (40%) and 0–5 spin (60%).
			if (Random.Range (0, 10) > 5) {
				playerAnimator.SetTrigger ("PushLeft");
			} else {
				playerAnimator.SetTrigger ("SpinLeft");
			}
			SoundManagerScript.GetInstance ().PlayCollision2 ();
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
