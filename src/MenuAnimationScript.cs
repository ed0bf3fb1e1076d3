/*
 * Drives the main-menu character and starts a run when the player taps a set spot. While the game
 * has neither started nor restarted, a coroutine fires random idle triggers on the player's
 * Animator. A tap inside the zone after the safety delay calls StartGame once, which marks the
 * game as started, plays the run animations, hides the menu and turns on control 0.15 s later.
 * Marking the game as started also ends the idle loop at its next check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MenuAnimationScript : MonoBehaviour, IEventSystemHandler {
	//don't allow touch while playing main animation
	public float safetyTime = 3;
	/// <summary>
	/// Counts up from zero and is never reset here, so taps are ignored until safetyTime seconds (3
	/// by default) have passed.
	/// </summary>
	private float safetyTimer;
	public Animator hideMenu;
	public Vector2 touchPos;
	public float delta;
	Animator player;
	bool gameStarted;

	public bool IsRandomAnimationEnabled = true;

	void Awake() {
	}

	void OnEnable() {
		if(AppSettings.PlayerObject != null) {
			player = AppSettings.PlayerObject.GetComponent<Animator>();
			if(IsRandomAnimationEnabled) {
				StartCoroutine("RandomAnimations");
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Start and OnEnable both start RandomAnimations, so the loop OnEnable may have started is
		// stopped first and only one runs.
		player = AppSettings.PlayerObject.GetComponent<Animator>();
		if(IsRandomAnimationEnabled) {
			StopCoroutine("RandomAnimations");
			StartCoroutine("RandomAnimations");
		}
	}
	
	// Update is called once per frame
	void Update () {
		safetyTimer += Time.deltaTime;
		if(Input.GetMouseButtonDown(0) && !AppSettings.IsInSocialPopUp) {
			Vector3 mPos = Input.mousePosition;
			Vector3 wPos = Camera.main.ScreenToWorldPoint(mPos);
			// The zone is a square of half-width delta around touchPos in world space: with
			// touchPos (0, -2) and delta 1, x must lie in (-1, 1) and y in (-3, -1). gameStarted
			// keeps StartGame from running a second time.
			if(wPos.x > touchPos.x - delta && wPos.x < touchPos.x + delta && wPos.y > touchPos.y - delta && wPos.y < touchPos.y + delta && safetyTimer > safetyTime && !gameStarted) {
				StartGame();
				gameStarted = true;
			}
		}
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.cyan;
		// The gizmo is a circle of radius delta, while the hit test uses the square that encloses
		// it.
		Gizmos.DrawWireSphere(new Vector3(touchPos.x, touchPos.y, 10), delta);
	}

	IEnumerator RandomAnimations() {
		while(!AppSettings.IsGameStarted && !AppSettings.IsLevelRestarted) {
			// Range(0, 6) gives 0 to 5, one of the six cases.
			int rnd = Random.Range(0, 6);
			switch(rnd) {
				case 0:
					player.SetTrigger("PushRight");
					break;
				case 1:
					player.SetTrigger("PushLeft");
					break;
				case 4:
					player.SetTrigger("SpinRight");
					break;
				case 5:
					player.SetTrigger("SpinLeft");
					break;
				case 2:
					player.SetTrigger("HitRight");
					break;
				case 3:
					player.SetTrigger("HitLeft");
					break;
			}
			// Waits a random 2 to 4 seconds, so the loop condition is only checked between
			// animations.
			yield return new WaitForSeconds(Random.Range(2f, 4f));
		}
	}
	
	public void StartGame() {
		SoundManagerScript.GetInstance().PlayCrowdAction();
		Invoke ("TurnOnControl", 0.15f);
		AppSettings.IsGameStarted = true;
		// On a restarted level the camera's RunGame trigger is skipped, and FadeMenu also skips
		// hiding the menu.
		if(!AppSettings.IsLevelRestarted) {
			Camera.main.GetComponent<Animator>().SetTrigger("RunGame");
		}
		player.SetTrigger ("StartRun");
		FadeMenu();
	}

	void TurnOnControl() {
		Debug.Log ("turn on control");
		ScriptManager.TurnOnControl();
	}

	public void FadeMenu() {
		if(!AppSettings.IsLevelRestarted) {
			hideMenu.SetTrigger ("HideMainMenu");
		}
		SoundManagerScript.GetInstance().PlayCrowd ();
	}

	public void DisableObject() {
		gameObject.SetActive(false);
	}
}
