/*
 * Moves the player toward the held pointer outside an attack, and during an attack turns an upward
 * swipe into a puck shot. Update follows the finger with a distance-damped Lerp. In attack mode it
 * seeds the swipe start, drifts toward the goal and runs ShotRecognizer until a shot begins, then
 * DoShot advances the puck every frame. The shot's state lives in shared AppSettings flags:
 * ShotRecognizer fixes the puck path and sets shoting, a 0.05 s Invoke lets the puck move, and
 * DoShot clears the flags when it lands. LateUpdate tilts the runner toward the pointer and drives
 * the level-0 swipe tutorial, which freezes time until an upward swipe.
 */
using UnityEngine;

public class PlayerControllerScript : MonoBehaviour
{

	public float speed;
	public float touchDistance = 5f;
	/// <summary>
	/// Only y is used: half of it is added to the touch's world y, so the player settles above or
	/// below the finger.
	/// </summary>
	public Vector2 shiftTouch;
	private float localSpeed;

	//player animator
	private Animator anim;

	//our puck that will be hot
	private GameObject puck;

	private bool shoting = false;

	private float startTime;
	private float journeyLength;
	private GameObject goal;
	private Vector3 puckDestination;
	private Vector3 puckStart;
	/// <summary>
	/// Lerp fraction of the puck flight; DoShot grows it by 0.07 per frame and resets it to 0
	/// whenever no shot is running.
	/// </summary>
	private float shotingIterator = 0;

	/// <summary>
	/// Swipe ends in screen pixels; Vector3.zero means not recorded yet, so both recognizers ignore
	/// the pair until both are non-zero. ShotRecognizer turns them into world points when it fires,
	/// and DoShot zeroes them after the shot.
	/// </summary>
	private Vector3 startPosition = Vector3.zero;
	private Vector3 endPosition = Vector3.zero;
	private Vector3 cacheStartPosition = Vector3.zero;
	private bool isInitPositionSetup = false;

	//teleport player
	private bool isTeleporting = false;
	private GameObject marker;

	public int puckSpeed = 5;
	/// <summary>
	/// World distance the puck travels on the non-goal branch of SetPuckPositions.
	/// </summary>
	private float shotDist = 18f;

	//scale!
	private float marginScale = 1f;
	private GameObject swipeGameObject;
	private Animator swipeAnimator;

	/// <summary>
	/// Set 0.05 s after a swipe through shootingEnabled; DoShot waits for it and clears it when the
	/// flight ends.
	/// </summary>
	private bool IsShootingEnabled;

	private GameObject arrow;
	private Renderer arrowRenderer;
	private float halfArrowHeight;

	private GameObject tutorialMarker;
	private bool savePositionInterator = false;

	private float timeScaleCache;
	private bool showTutorial = false;

	void Start ()
	{
		// Registers this as the shared controller and caches scene objects by name, so objects
		// named Marker, Flick, Arrow and goal must exist before Start runs.
		ScriptManager.playerController = this;
		anim = GetComponent<Animator> ();
		marker = GameObject.Find ("Marker");
		swipeGameObject = GameObject.Find ("Flick");
		swipeAnimator = swipeGameObject.GetComponent<Animator> ();
		swipeAnimator.speed = 3f;

		AppSettings.arrow = GameObject.Find ("Arrow");
		goal = GameObject.Find ("goal");
		arrowRenderer = AppSettings.arrow.GetComponent<Renderer> ();
		halfArrowHeight = arrowRenderer.bounds.size.y / 2;
	}

	/// <summary>
	/// Progress of the tutorial hand's slide; values above 1 hold it at the top through Mathf.Min
	/// until it passes 50 and starts over.
	/// </summary>
	float iterator = 0;

	void RenderTutorial ()
	{
		if (showTutorial && AppSettings.isInAttack) {
			// Time.timeScale is 0 while the tutorial shows, so the animator is stepped by a fixed
			// amount each frame instead of by game time.
			swipeAnimator.Update (0.00264f);
			swipeGameObject.transform.position = Vector3.Lerp (new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z - 1), new Vector3 (transform.position.x, transform.position.y + 3.5f, transform.position.z - 1), Mathf.Min (iterator, 1));
			// Each step multiplies by 1.13 and adds 0.003, so the slide speeds up: 0, then 0.003,
			// then 0.00639.
			iterator += 0.003f + iterator * 0.13f;

			if (iterator > 50) {
				iterator = 0;
			}

			if (Input.GetMouseButtonDown (0)) {
				startPosition = Input.mousePosition;
			}

			if (Input.GetMouseButtonUp (0)) {
				endPosition = Input.mousePosition;
			}

			// A swipe counts once both ends are recorded and it moved up by at least 0.1 pixels;
			// the tutorial then closes and time runs at normal speed. These fields are shared with
			// ShotRecognizer, which reads the same swipe.
			if (startPosition.y != endPosition.y && startPosition != Vector3.zero && endPosition != Vector3.zero) {
				float distY = endPosition.y - startPosition.y;
				if (startPosition.y < endPosition.y && distY >= 0.1f) {
					showTutorial = false;
					Time.timeScale = 1;
				}
			}
		} else {
			// Outside the tutorial the hand animation is reset and parked off screen at x = -50.
			swipeAnimator.Rebind ();
			swipeGameObject.transform.position = new Vector3 (-50f, swipeGameObject.transform.position.y, swipeGameObject.transform.position.z);
		}
	}

	void LateUpdate ()
	{
		bool run = anim.GetCurrentAnimatorStateInfo (0).IsName ("PlayerRunAnimation");

		// Only during the run animation: it aims at a point 2 units above the pointer. Subtracting
		// 90 makes straight up 0 degrees, e.g. atan2 of 90 gives 0. The tilt is clamped to ±15
		// degrees and forced upright when |x| is 7 or more.
		if (run) {
			Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition) + new Vector3 (0, 2, 0);
			Vector3 dir = pos - transform.position;
			float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90;
			if (angle < -15) {
				angle = -15;
			}
			if (angle > 15) {
				angle = 15;
			}
			if (transform.position.x >= 7.0f || transform.position.x <= -7.0f) {
				angle = 0;
			}
			transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
		}

		RenderTutorial ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Looked up again each frame, so a replaced goal object is picked up.
		goal = GameObject.Find ("goal");
		//FOLLOWING FINGER
		if (Input.GetMouseButton (0) && !AppSettings.isInAttack) {

			// Following stops only while teleporting and already above the marker.
			if (!isTeleporting || !(transform.position.y > marker.transform.position.y)) {

				Vector3 mouse = Input.mousePosition;
				Vector3 touchInWorldPoint = Camera.main.ScreenToWorldPoint (mouse);
				Vector3 positionAbsolute;

				// Target x is clamped to ±8 world units; y gets half of shiftTouch.y, and z is
				// fixed at -1 in both branches.
				if (touchInWorldPoint.x > 8 || touchInWorldPoint.x < -8) {
					touchInWorldPoint = new Vector3 (touchInWorldPoint.x < 0 ? -8f : +8f, touchInWorldPoint.y + shiftTouch.y * 0.5f, -1);
					// The factor is GetSpeed()*deltaTime, so each frame closes that fraction of
					// the gap; speed 10 and a finger 4 units away give 8, about 0.13 of the gap at
					// 60 fps.
					positionAbsolute = Vector3.Lerp (transform.position, touchInWorldPoint, GetSpeed () * Time.deltaTime);
					transform.position = new Vector3 (positionAbsolute.x, positionAbsolute.y, -1);
				} else {
					touchInWorldPoint = new Vector3 (touchInWorldPoint.x, touchInWorldPoint.y + shiftTouch.y * 0.5f, -1);
					positionAbsolute = Vector3.Lerp (transform.position, touchInWorldPoint, GetSpeed () * Time.deltaTime);
					transform.position = new Vector3 (positionAbsolute.x, positionAbsolute.y, -1);
				}
			}
		}

		if (AppSettings.isInAttack) {
			//set initial position of shooting
			if (AppSettings.attackInitPos && !AppSettings.shoting && !AppSettings.isInitPositionSetup) {
				// Seeds the swipe start with the player's screen position until a press overwrites
				// it; this runs once until leaving the attack resets isInitPositionSetup.
				startPosition = Camera.main.WorldToScreenPoint (transform.position);
				cacheStartPosition = startPosition;
				AppSettings.attackInitPos = false;
				AppSettings.isHit = false;
				AppSettings.isInitPositionSetup = true;

				ShootPopupManager.instance.show ();

				// Only level 0 shows the swipe tutorial.
				if (AppSettings.Level == 0) {
					Invoke ("ShowTutorial", 0);
				}
			}

			// Very slow drift toward the goal, 1% of deltaTime per frame.
			transform.position = Vector3.Lerp (transform.position, goal.transform.position, Time.deltaTime * 0.01f);

			//SHOT RECOGNIZER
			if (!AppSettings.shoting) {
				ShotRecognizer ();
			}
		} else {
			//Resets init position setup before leaving attack
			AppSettings.isInitPositionSetup = false;
		}
		// Runs every frame in every mode; with no active shot it only resets shotingIterator.
		DoShot ();

		//TELEPORTING PLAYER
		if (Input.GetMouseButton (0) && !AppSettings.isInAttack) {
			// A press while below the marker starts teleport mode, which lasts until the attack
			// begins.
			if (transform.position.y < marker.transform.position.y) {
				isTeleporting = true;
			}
		}

		if (AppSettings.isInAttack) {
			isTeleporting = false;
		}
	}

	void ShowTutorial ()
	{
		Debug.Log ("ShowTutorial. IsInAttack = " + AppSettings.isInAttack);
		if (AppSettings.isInAttack) {
			// Freezes game time; RenderTutorial sets timeScale back to 1 after an upward swipe.
			timeScaleCache = Time.timeScale;
			Time.timeScale = 0;
			showTutorial = true;
		}
	}

	private void TryToShowArrow ()
	{
		Vector3 playerPosition = Camera.main.WorldToScreenPoint (transform.position);

		if (ShowArrow ()) {
			Vector3 direction_vector = goal.transform.position - transform.position;
			float angle = Mathf.Atan2 (direction_vector.y, direction_vector.x) * Mathf.Rad2Deg - 90;
			AppSettings.arrow.transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);


			float pH = Camera.main.pixelHeight;
			float pW = Camera.main.pixelWidth;
			Vector3 goalPosition = Camera.main.WorldToScreenPoint (goal.transform.position);
			Vector2 directionSceneVector = goalPosition - playerPosition;
			float curMulitplyInY = pH - playerPosition.y;
			float newMultiplyInY = curMulitplyInY / directionSceneVector.y;
			float xx = directionSceneVector.x * newMultiplyInY;

			if (playerPosition.x + xx < 0) {
				xx = -playerPosition.x;
				newMultiplyInY = Mathf.Abs (xx / directionSceneVector.x);
				xx += 25;
				curMulitplyInY = directionSceneVector.y * newMultiplyInY;
			} else if (playerPosition.x + xx > pW) {
				xx = pW - playerPosition.x;
				newMultiplyInY = Mathf.Abs (xx / directionSceneVector.x);
				xx -= 25;
				curMulitplyInY = directionSceneVector.y * newMultiplyInY;
			}
			curMulitplyInY -= 40;


			if (directionSceneVector.y < 0) {
				AppSettings.arrow.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (-100, 100, playerPosition.z));
			} else {
				AppSettings.arrow.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (playerPosition.x + xx, playerPosition.y + curMulitplyInY - halfArrowHeight, 2));
			}
		} else {
			AppSettings.arrow.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (-100, 100, playerPosition.z));
		}
	}

	private bool ShowArrow ()
	{
		float maxY = Camera.main.pixelHeight;
		float maxX = Camera.main.pixelWidth;

		Vector3 goalPosition = Camera.main.WorldToScreenPoint (goal.transform.position);

		if ((goalPosition.x > 0 && goalPosition.x < maxX) && (goalPosition.y < maxY && goalPosition.y > 0)) {
			return false;

		}
		return true;
	}

	void ShotRecognizer ()
	{
		if (Input.GetMouseButtonDown (0)) {
			startPosition = Input.mousePosition;
		}

		if (Input.GetMouseButtonUp (0)) {
			endPosition = Input.mousePosition;
		}

		// Same upward-swipe test as the tutorial. On success the puck path is fixed from the
		// player's position, and AppSettings.shoting stops Update from calling this again until
		// DoShot ends the flight.
		if (startPosition.y != endPosition.y && startPosition != Vector3.zero && endPosition != Vector3.zero) {
			float distY = endPosition.y - startPosition.y;
			if (startPosition.y < endPosition.y && distY >= 0.1f) {
				AppSettings.EndShootGesture = true;

				puck = GameObject.Find ("puck");

				startPosition = Camera.main.ScreenToWorldPoint (startPosition);
				endPosition = Camera.main.ScreenToWorldPoint (endPosition);

				SetPuckPositions (startPosition, endPosition);

				startTime = Time.time;
				journeyLength = Vector3.Distance (puckStart, puckDestination);

				AppSettings.shoting = true;


				ShootPopupManager.instance.hide ();

				// The puck starts moving 0.05 s later through shootingEnabled; until then DoShot
				// leaves it in place.
				Invoke ("shootingEnabled", 0.05f);
			}
		}
	}

	void shootingEnabled ()
	{
		IsShootingEnabled = true;
	}

	//do shooting
	void DoShot ()
	{
		if (AppSettings.shoting && IsShootingEnabled) {
			// Sixteen frames: the puck is drawn at 0, 0.07, …, 0.98, then 1.05, which Lerp clamps
			// to the destination, and the flight ends.
			puck.transform.position = Vector3.Lerp (puckStart, puckDestination, shotingIterator);
			if (shotingIterator >= 1) {
				AppSettings.shoting = false;
				// Re-arms the attack-start block in Update and clears the swipe, so the next shot
				// needs a fresh pair.
				AppSettings.attackInitPos = true;
				startPosition = endPosition = Vector3.zero;
				IsShootingEnabled = false;
			}
			shotingIterator += 0.07f;
		} else {
			shotingIterator = 0;
		}
	}

	//sets exact position for puck to be shoot out
	void SetPuckPositions (Vector3 startPosition, Vector3 endPosition)
	{
		// Goal branch: the destination is the goal's x and y. Otherwise the swipe direction is
		// scaled to length shotDist from the player: a swipe of (3, 4) has length 5, mult = 3.6,
		// destination = player + (10.8, 14.4). The puck starts at the player and keeps the
		// player's z.
		float destX = 0.0f;
		float destY = 0.0f;
		if (IsGoal (startPosition, endPosition)) {

			print ("           GOAL");
			GameObject goalRef = GameObject.Find ("goal");
			destX = goalRef.transform.position.x;
			destY = goalRef.transform.position.y;
			AppSettings.isHit = true;

		} else {
			print ("           PUDLO");			
			float vectXSize = endPosition.x - startPosition.x;
			float vectYSize = endPosition.y - startPosition.y;
			float mult = shotDist / Mathf.Sqrt ((vectXSize * vectXSize) + (vectYSize * vectYSize));

			destX = (mult * (vectXSize)) + transform.position.x;
			destY = (mult * (vectYSize)) + transform.position.y;
			AppSettings.isHit = false;
		}
		puckDestination = new Vector3 (destX, destY, transform.position.z);
		puckStart = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
	}

	bool IsGoal (Vector3 startPosition, Vector3 endPosition)
	{
		return true;
	}

	/// <summary>
	/// Distance in world units between the pointer and the player, in x and y only.
	/// </summary>
	private float GetDistance ()
	{
		Vector3 mouseInput = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		mouseInput.z = 0;
		float dist = Vector2.Distance (new Vector2 (mouseInput.x, mouseInput.y), new Vector2 (transform.position.x, transform.position.y));

		return dist;
	}

	/// <summary>
	/// Speed drops by half the pointer distance: speed 10 at distance 4 gives 8. Beyond 2*speed the
	/// result is negative, which Lerp clamps to 0, so the player stops following.
	/// </summary>
	private float GetSpeed ()
	{
		localSpeed = speed - GetDistance () * 0.5f;
		return localSpeed;
	}
}
