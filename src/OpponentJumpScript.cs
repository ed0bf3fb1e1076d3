/*
 * Gives an opponent a random chance to jump when the player enters its trigger, then deactivates
 * the opponent 1.5 s after the jump starts.
 */
using UnityEngine;

public class OpponentJumpScript : MonoBehaviour {
	public GameObject shadow;
	public Animator opponentAnimator;
	public OpponentControllScript controlScript;
	public bool isBig;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D target) {
		if(target.tag == "Player" && isBig) {
			// Range(0, 19) gives 0 to 18, so a big opponent jumps on 14 of 19 rolls and a small
			// one on 4 of 19.
			int rnd = Random.Range(0, 19);
			if(rnd > 4) {
				Invoke ("Jump", 0.01f);
			}
		}
		else if(target.tag == "Player" && !isBig) {
			int rnd = Random.Range(0, 19);
			if(rnd > 14) {
				Invoke ("Jump", 0.01f);
			}
		}
	}

	public void Jump() {
		shadow.SetActive(false);
		controlScript.StartJump();
		opponentAnimator.SetTrigger("Jump");
		Invoke ("ClearJump", 1.5f);
	}

	void ClearJump() {
		controlScript.gameObject.SetActive(false);
	}

	void ResetJump() {
		controlScript.StopJump();
	}
}
