/*
 * Runs the intro of a retry: it places the camera for the level, starts the player after
 * startDelay, then ends the player's spawn protection. Meanwhile a sprite overlay fades toward
 * black before the game starts and toward clear once it has started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartInGameFadeInScript : MonoBehaviour {

	SpriteRenderer renderer;
	Animator playerAnimator;

	public Color black;
	public GameObject camera;
	public GameObject tutorial;

	public float fadeSpeed = 1.5f;
	public float startDelay = 2;
	public MenuAnimationScript menuAnimStart;

	private float delayTimer;

	void Awake()
	{
		AppSettings.IsLevelRestarted = true;
	}

	void Start () 
	{
		AppSettings.WatchedRewardedVideo = false;

		renderer = gameObject.GetComponent <SpriteRenderer> ();

		if (AppSettings.WasSoundEnabled) 
		{
			SoundManagerScript.GetInstance ().UnMute ();
			AppSettings.WasSoundEnabled = false;
		}

		// Level 0 starts the camera far higher (y 62.9) than later levels (y 5.185).
		if (AppSettings.Level == 0 ) {
			camera.transform.position = new Vector3(0, 62.9f, -10);
		} else {
			camera.transform.position = new Vector3(0, 5.185f, -10);
		}

		Camera.main.GetComponent <Animator> ().SetTrigger ("RunGameRetry");

		// With the default delay of 2, the game starts at 2 s, blinking stops at 4 s and
		// DisableInvincibility re-enables the collider at 4.5 s.
		Invoke ("AutoStartGame", startDelay);
		Invoke ("DisableBlinking", startDelay + 2.0f);
	}

	void Update () 
	{
		if (AppSettings.IsGameStarted) 
		{
			// Each frame closes a fixed fraction of the remaining gap; at fadeSpeed 1.5 and 60 fps
			// that is about 2.5 percent per frame.
			renderer.color = Color.Lerp (renderer.color, Color.clear, fadeSpeed * Time.deltaTime);
		} 
		else 
		{
			AppSettings.PlayerObject.GetComponent<Animator>().enabled = false;
			renderer.color = Color.Lerp (renderer.color, black, fadeSpeed * Time.deltaTime);
		}
	}



	void AutoStartGame()
	{
		SoundManagerScript.GetInstance ().PlayTrumpet ();
		menuAnimStart.StartGame();
		AppSettings.PlayerObject.GetComponent<Animator>().enabled = true;
	}

	void DisableBlinking()
	{
		AppSettings.PlayerObject.gameObject.GetComponent<Invincibility> ().disableBlinking ();
		Invoke ("DisableInvincibility", 0.5f);
	}

	void DisableInvincibility()
	{
		AppSettings.PlayerObject.transform.GetChild(2).gameObject.GetComponent<CircleCollider2D> ().enabled = true;
	}
}
