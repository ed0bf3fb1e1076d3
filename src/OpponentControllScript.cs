/*
 * Moves an opponent toward the player and removes it when play ends. FixedUpdate turns it so its
 * local down axis points at the player, and Update moves it along that axis, because Translate
 * works in local space. A jump, started through StartJump, moves it at 1.5 times its speed for 0.5
 * s without turning.
 */
using UnityEngine;

public class OpponentControllScript : MonoBehaviour {
	public float runDistance = 18;
	public float speed;
	public Transform player;
	public GameObject background;
	public Animator animator;
	bool isJump;
	float jumpTimer;
	float jumpTime = 0.5f;
	public GameObject fightAnimation;
	public float gameOverJumpDistance = 5;
	bool restartStarted;
	float restartTimer, restartTime = 1.9f;

	void Awake() {

	}

	void OnEnable() {
		StopJump ();
	}

	// Use this for initialization
	void Start () {
		fightAnimation = GameObject.Find ("Fight");
		if(AppSettings.IsLevelRestarted) {
			restartStarted = true;
		}
		else {
			restartStarted = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// On a restarted level the opponent stays still for its first 1.9 seconds.
		if(restartStarted && restartTimer < restartTime) {
			restartTimer += Time.deltaTime;
			return;
		}
		player = AppSettings.PlayerObject.transform;
		if(!player)
			return;
		if(isJump) {
			if(jumpTimer < jumpTime) {
				jumpTimer += Time.deltaTime;
				transform.Translate(Vector3.down * speed * 1.5f * Time.deltaTime);
			}
		}
		else {
			if(player.gameObject.activeInHierarchy) {
				float dist = Vector3.Distance(transform.position, player.transform.position);
				if(dist < runDistance) {
					transform.Translate(Vector3.down * speed * Time.deltaTime);
				}
				if(AppSettings.IsTouchdown) {
					if(transform.position.y < player.transform.position.y) {
						gameObject.SetActive(false);
					}
				}
			}
			else {
				transform.Translate(Vector3.down * speed * Time.deltaTime);
				// With the player inactive, it keeps running and jumps once it comes within
				// gameOverJumpDistance of the Fight object, then disappears 0.4 s later.
				if(Vector3.Distance(transform.position, fightAnimation.transform.position) < gameOverJumpDistance) {
					animator.SetTrigger("Jump");
					StartJump();
					Invoke ("DisableAfterGameOverJump", 0.4f);
				}
			}
		}
	}

	void DisableAfterGameOverJump() {
		gameObject.SetActive(false);
	}

	void FixedUpdate() {
		if(!player)
			return;
		if(player.gameObject.activeInHierarchy && !isJump) {
			// Adding 90 degrees turns local down onto the direction of the player: with the player
			// straight to the right, Atan2 gives 0 and the angle is 90.
			float angle = Mathf.Atan2(player.transform.position.y - transform.position.y, player.transform.position.x - transform.position.x) * Mathf.Rad2Deg + 90;
			transform.eulerAngles = new Vector3(0, 0, angle);
		}
	}

	public void StartJump() {
		isJump = true;
	}

	public void StopJump() {
		isJump = false;
		jumpTimer = 0;
	}
}
