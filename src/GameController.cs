/*
 * Runs the in-game flow by polling static flags on AppSettings every frame: restarting after a
 * rewarded video, showing the tackled or game-over screen, starting the touchdown counter once
 * play begins, playing the touchdown and goal sequences, and routing the device Back key through
 * whatever popup is open. Most reactions are scheduled with Invoke or StartCoroutine by method
 * name, so those private methods must keep their names. touchdownCount is seeded from
 * AppSettings.Level in Start and written back to it when a goal is shown. Losing focus or pausing
 * the app opens the escape menu and freezes time through Time.timeScale.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

using System.Collections;

using System.Collections.Generic;

public class GameController : MonoBehaviour

{

	public GameObject escapeCanvas;

	public GameObject tackled;

	public GameObject gameOverCamera;

	public GameObject touchdownCounterPauseCamera;

	public GameObject touchdownInfo;

	public Animator goalAnimator;

	/// <summary>
	/// Set in Start from touchdownInfo's first three children by index, so the child order in the
	/// hierarchy must stay count, image, confetti.
	/// </summary>
	GameObject infoCount;

	GameObject infoImage;

	GameObject infoConfetti;

	/// <summary>
	/// Found by the object name "goal"; HandleAttack reads its position every frame, so an object
	/// with that name must exist in the scene.
	/// </summary>
	GameObject goal;

	public GameObject fightAnimation;

	public PlayerSpawnerScript playerSpawner;

	public GameObject tutorialAnim;



	private Animator cameraAnimator;

	private Animator playerAnimator;

	/// <summary>
	/// Latches the first frame that AppSettings.IsGameStarted is seen, so the per-game counters in
	/// HandleTouchdownCounter change only once per controller instance.
	/// </summary>
	private bool isStarted = false;

	private int touchdownCount;

	private GameObject player;



	public TouchdownCounterUpdateScript scoreText1;

	public InfoUpdateScript scoreText2;

	public GameObject ratePopUp;

	public GameObject restorePopUp;

	public GameObject socialPopUp;

	public GameObject internetErrorPopUpGameOver;

	public GameObject shopCanvas;

	public GameObject loadingIAP;

	/// <summary>
	/// Realtime moment before which Back cannot close the escape menu; it is set 0.25 s ahead
	/// whenever the menu opens. Realtime is used because opening the menu sets Time.timeScale to 0.
	/// </summary>
	private float quitEnableTime;

	/// <summary>
	/// One-shot flag: when set, the next ShowPause call skips the escape menu, and ShowPause clears
	/// it again.
	/// </summary>
	public static bool IsVideoPause = false;

	/// <summary>
	/// True while the OS has paused the app; it blocks ShowPause until OnApplicationPause(false)
	/// clears it.
	/// </summary>
	public bool isFocusPaused;

    private static bool compatibilityAlert = false;

    void Awake()

	{

		cameraAnimator = Camera.main.GetComponent<Animator>();

	} 



	

	void Start()

	{

        CheckDeviceCompatibility();

		touchdownInfo.SetActive(false);

		infoCount = touchdownInfo.transform.GetChild(0).gameObject;

		infoImage = touchdownInfo.transform.GetChild(1).gameObject;

		infoConfetti = touchdownInfo.transform.GetChild(2).gameObject;

		// Counting continues from the stored level rather than from zero.
		touchdownCount = AppSettings.Level;



		SoundManagerScript.GetInstance().StopCrowd();

		SoundManagerScript.GetInstance().PlayMenuTheme();

		goal = GameObject.Find("goal");

		goalAnimator = goal.GetComponent<Animator>();
		
    }
	
	private void CheckDeviceCompatibility()
	{
    }

	void Update()

	{
        // The flag is cleared only inside RestartLevel2, half a second later, so every frame until
        // then schedules another call.
        if ( AppSettings.WatchedRewardedVideo )
        {
            RestartLevel();
        }
        // Handlers run in this fixed order; most act only while their AppSettings flag is set, but
        // HandleBackButton runs every frame.
        HandleTackled();

		HandleTouchdownCounter();

		HandleTouchdownInfo();

		HandleEndShootGesture();

		HandleBackButton();

		HandleAttackEnd();

		HandleAttack();
		

	}



	private void HandleEndShootGesture()

	{

		if (AppSettings.EndShootGesture)

		{

			SceneFadeInOutScript.GetInstance().FadeOut();

			AppSettings.EndShootGesture = false;

		}

	}



	private void HandleTouchdownInfo()

	{

		if (AppSettings.ShowTouchdownInfo)

		{

			// Cleared before scheduling so Touchdown is invoked once per raised flag.
			AppSettings.ShowTouchdownInfo = false;

			Invoke("Touchdown", 0.1f);

		}

	}

	private void HandleAttack() {

		// Needs AppSettings.PlayerObject and goal every frame, even when neither branch below
		// applies.
		Transform player = AppSettings.PlayerObject.transform;

		Vector3 BallTarget = goal.transform.position;

		// On a hit, trigger the goal animation, show the banner after 0.3 s, and slide the player
		// 10 units past the goal on its current side (x exactly 0 counts as left). The factor
		// Time.deltaTime * 3 closes a share of the remaining gap each frame, e.g. 3/60 = 5% at 60
		// fps.
		if (AppSettings.isHit && AppSettings.AttackEnd && AppSettings.isInGoal) {

			goalAnimator.SetTrigger ("Goal");

			Invoke ("showGoal", 0.3f);

			

			if (player.position.x > 0) {

				BallTarget.x += 10f;

   				player.position = Vector3.Lerp(player.position, BallTarget, Time.deltaTime * 3f);

			} else if (player.position.x <= 0) {

				BallTarget.x -= 10f;

   				player.position = Vector3.Lerp(player.position, BallTarget, Time.deltaTime * 3f);

			}

		}

		// On a miss, slide sideways the same way, start WaitAndEndGame, then drift toward 20 units
		// higher at a third of that rate. Both blocks repeat every frame while the three flags
		// hold.
		if (!AppSettings.isHit && AppSettings.AttackEnd && AppSettings.isInGoal){

			if (player.position.x > 0) {

				BallTarget.x += 10f;

   				player.position = Vector3.Lerp(player.position, BallTarget, Time.deltaTime * 3f);

				Vector3 playerHighestPos = player.position;

   				StartCoroutine (WaitAndEndGame (1.0f));

				playerHighestPos.y +=20 ;

   				player.position = Vector3.Lerp(player.position, playerHighestPos, Time.deltaTime * 1f);

			} else if (player.position.x <= 0) {

				BallTarget.x -= 10f;

   				player.position = Vector3.Lerp(player.position, BallTarget, Time.deltaTime * 3f);

				Vector3 playerHighestPos = player.position;

   				StartCoroutine (WaitAndEndGame (1.0f));

				playerHighestPos.y +=20 ;

   				player.position = Vector3.Lerp(player.position, playerHighestPos, Time.deltaTime * 1f);

			}
		}
	}

	private void HandleAttackEnd()

	{

		// The AttackEnd flag is not cleared here, so AttackEnd runs again on every frame it stays
		// set.
		if (AppSettings.AttackEnd) {

			Invoke("AttackEnd", 0f);

		}

		

	}



	private void HandleBackButton()

	{

		Invoke("BackButton", 0f);

	}



	private void HandleTackled()

	{
		// Runs every frame while IsGameOver holds. A first tackle stops slow motion and shows the
		// tackled screen after 0.5 s; after a level restart the game-over camera appears after 1.5
		// s instead.
		if (AppSettings.IsGameOver)
		{
			if (!AppSettings.IsLevelRestarted)

			{
			
				AppSettings.CanSlowTime = false;

				Invoke("DelayedTackledScreen", 0.5f);

			}
			else

			{

				Invoke("ShowGameOver", 1.5f);		

			}

		}

	}



	private void DelayedTackledScreen()

	{

		tackled.SetActive(true);

	}



	private void HandleGameOver()
	{
	}



	private void HandleTouchdownCounter()

	{

		if (!isStarted)

		{

			if (!AppSettings.IsGameStarted)

			{

				touchdownCounterPauseCamera.SetActive(false);

			}

			else

			{

				// First frame of play: the counter camera appears after 0.75 s, the tutorial is
				// hidden, and the per-game counters below change once.
				Invoke("StartObj", 0.75f);

				isStarted = true;

				tutorialAnim.SetActive(false);



					//count number of games played

				ObscuredPrefs.SetInt("gamesplayed", ObscuredPrefs.GetInt("gamesplayed") + 1);

					//lose a week if necessary - this only counts when you've actually played a game

				ObscuredPrefs.SetInt("next_free_agent", ObscuredPrefs.GetInt("next_free_agent") - 1);



				ObscuredPrefs.SetInt("games_this_session", ObscuredPrefs.GetInt("games_this_session") + 1);

			}

			if (AppSettings.IsLevelRestarted)

			{

				touchdownCounterPauseCamera.SetActive(true);

			}

		}

	}



	private void StartObj()

	{

		touchdownCounterPauseCamera.SetActive(true);

	}

	private void BackButton()

	{

		// The loading overlay is hidden without ending the chain; then the first open item takes
		// the press, in this order: rate, restore, internet-error and social popups (closed after
		// 0.1 s), the game-over screen's escape menu, the tackled screen, the shop, and finally
		// the escape menu itself.
		if (Input.GetKeyDown(KeyCode.Escape))

		{
			Debug.Log("###***###");
			if (loadingIAP.activeSelf) {
				Debug.Log ("##1");
				loadingIAP.SetActive (false);
			}

			if (ratePopUp.activeSelf == true)
			{
				Invoke("BackRateClose", 0.1f);
				Debug.Log("BackButton rate");
				return;
			}
			if (restorePopUp.activeSelf == true)
			{
				Invoke("BackRestoreClose", 0.1f);
				Debug.Log("BackButton restore");
				return;
			}
			if (internetErrorPopUpGameOver.activeSelf == true) {
				Invoke ("BackInternetErrorGameOverClose", 0.1f);
				Debug.Log ("BackButton internet error game over");
				return;
			}

			if (socialPopUp.activeSelf == true)
			{
				Invoke("BackSocialClose", 0.1f);
				Debug.Log("BackButton social");
				return;
			}

			if (gameOverCamera.activeSelf == true)

			{

				if (escapeCanvas.activeSelf == true)

				{
					Debug.Log("BackButton isEscapeMenu");
				 // Inside the 0.25 s window there is no return, so the checks below still run.
				 if (Time.realtimeSinceStartup > quitEnableTime)
                {
					HideEscapePopUp();

					Debug.Log("BackButton in escape");

					return;

					}

				}

				else

				{
                    quitEnableTime = Time.realtimeSinceStartup + 0.25f;
					AppSettings.isEscapeMenu = true;

					escapeCanvas.SetActive(true);

					Time.timeScale = 0;

					Debug.Log("BackButton else showing pop up");

					return;

				}

			}

			if (tackled.activeSelf == true)

			{

				// On the tackled screen Back only dismisses the retry error; otherwise it just
				// shows a toast.
				TackleRetryButton2 tackledRetryButton = FindObjectOfType<TackleRetryButton2>();

				if (tackledRetryButton != null && tackledRetryButton.retryError.activeSelf == true)

				{

					tackledRetryButton.HideError();

					Debug.Log("BackButton HideError");

					return;

				}

				else

				{
					Debug.Log("HI");
					UnityAndroidExtras.instance.makeToast("Device Back Key will not work on this screen", 1);

					Debug.Log("BackButton tackled");

					return;

				}

			}
			if (shopCanvas.activeSelf == true)
			{
				Invoke("BackShopClose", 0.1f);

				Debug.Log("BackButton shop restarting game");

				return;

			}

			// An open escape menu closes once quitEnableTime has passed; a closed one opens unless
			// ShowChartBotsAds.shownAdd is set, and that flag is reset below so it absorbs a
			// single press.
			if (escapeCanvas.activeSelf == true)

			{

				Debug.Log("BackButton isEscapeMenu");
				if (Time.realtimeSinceStartup > quitEnableTime)
                {
					HideEscapePopUp();

					Debug.Log("BackButton in escape");
				}

			}
			else if (ShowChartBotsAds.shownAdd == false)
			{
                quitEnableTime = Time.realtimeSinceStartup + 0.25f;
                AppSettings.isEscapeMenu = true;

				escapeCanvas.SetActive(true);

				Time.timeScale = 0;

				Debug.Log("BackButton else showing pop up");

				Debug.Log("BackButton else showing pop up");

			}

			ShowChartBotsAds.shownAdd = false;

		}

	}

	private void OnApplicationFocus(bool focusStatus)
	{
		Debug.Log("##### OnApplicationFocus:" + focusStatus);
		if(!focusStatus)
		{
			ShowPause();
		}
	}
	
	private void OnApplicationPause(bool pause)
	{
		Debug.Log("##### OnApplicationPause:" + pause);
		if(pause)
		{
			// ShowPause runs before isFocusPaused is set, so the OS pause itself can open the
			// menu, while later focus changes during that pause are ignored.
			ShowPause();
			isFocusPaused = true;
		}
		else
		{
			isFocusPaused = false;
		}
	}

	private void ShowPause()
	{
		Debug.Log("##### show pause");
		// Opens only mid-game, never over the tackled, shop or game-over screens, and not while a
		// video or OS pause is flagged.
		if(!IsVideoPause && !isFocusPaused && AppSettings.IsGameStarted && !tackled.activeSelf && !shopCanvas.activeSelf && !gameOverCamera.activeSelf) {
            quitEnableTime = Time.realtimeSinceStartup + 0.25f;
            AppSettings.isEscapeMenu = true;

			escapeCanvas.SetActive(true);

			Time.timeScale = 0;

			Debug.Log("BackButton else showing pop up");

			Debug.Log("SSSSSSSSSSSSSSSSSSSSSSSSSSSss");
		}
		// Cleared whether or not the menu opened, so a video pause suppresses one call only.
		IsVideoPause = false;
	}

	void BackInternetErrorGameOverClose() {
		internetErrorPopUpGameOver.SetActive (false);
	}

	void BackShopClose() {
		GetComponent<MenuManagerScript> ().SkitToMenuBack ();
	}



	void BackRestoreClose()

	{

		restorePopUp.SetActive(false);

	}



	void BackSocialClose()

	{

		socialPopUp.SetActive(false);

		AppSettings.IsInSocialPopUp = false;

	}



	void BackRateClose()

	{

		ratePopUp.SetActive(false);

	}



	public void QuitGame()

	{

		Debug.Log("Quitting Touchdown Hero");

		AppSettings.QuitGame();

	}



	public void HideEscapePopUp()

	{

        AppSettings.isEscapeMenu = false;

		escapeCanvas.SetActive(false);

		Time.timeScale = 1;

		Debug.Log(" hiding pop up");

	}



	public void RestartGame()

	{

		Invoke("Restart", 0.5f);

	}

	public void RestartLevel()

	{

		// The delay goes through Invoke, which uses scaled time and so waits while Time.timeScale
		// is 0.
		Invoke("RestartLevel2", 0.5f);
		Debug.Log(" RestartLevel RestartLevel");

	}



	public void ShowGameOver()

	{

		gameOverCamera.SetActive(true);

	}



	void Restart()

	{

		AppSettings.RestartGame();

	}

    void RestartLevel2()
    {
        AppSettings.WatchedRewardedVideo = false;
        Debug.Log("restart_level");
        AppSettings.RestartLevel();
	}



	public void RunRateURL()

	{

		Application.OpenURL ("market://details?id=com.example.sportsgame/");

	}



	void Touchdown()

	{

		SoundManagerScript.GetInstance().PlayCrowdAction();

		AppSettings.isInAttack = true;

		StartCoroutine("ShowTouchdown");

		// CancelInvoke with no arguments cancels every pending Invoke on this component, including
		// a scheduled tackled screen, game-over screen or restart.
		CancelInvoke();

	}



	IEnumerator ShowTouchdown()

	{

		touchdownCount++;



		// IsTouchdown is set and cleared within this same frame, so it is true only during these
		// synchronous steps.
		AppSettings.IsTouchdown = true;



		AppSettings.animBlock = true;



		// Looked up again by name so goalAnimator refers to the current goal object.
		goal = GameObject.Find("goal");

		goalAnimator = goal.GetComponent<Animator>(); 



		AppSettings.isInAttack = true;

		AppSettings.isInGoal = true;



		touchdownCounterPauseCamera.SetActive(false);

		cameraAnimator.SetTrigger("Touchdown");



		SceneFadeInOutScript.GetInstance().FadeIn();

		AppSettings.IsTouchdown = false;



		yield return new WaitForSeconds(0.01f);

	}



	void AttackEnd()

	{

		SceneFadeInOutScript.GetInstance().FadeOut();

		AppSettings.attackInitPos = true;

		AppSettings.isInAttack = false;

	}



	IEnumerator  WaitAndEndGame(float waitTime) {

		// Controls are cut at once; the game-over flags follow after waitTime in scaled time, and
		// HandleTackled acts on them in later frames.
		ScriptManager.TurnOffControl ();

		yield return new WaitForSeconds(waitTime);

		AppSettings.IsGameStarted = false;

		AppSettings.IsGameOver = true;

	}



	void showGoal()

	{

		StartCoroutine("showGoalCoroutine");

		// Like Touchdown, this cancels all pending Invokes on the component.
		CancelInvoke();

	}



	IEnumerator showGoalCoroutine()

	{

		// Example: a stored level of 4 plus one touchdown gives touchdownCount 5, which becomes
		// AppSettings.Level before the score texts refresh.
		AppSettings.Level = touchdownCount;

		scoreText1.UpdateText();

		scoreText2.UpdateText();

		touchdownInfo.SetActive(true);

		infoConfetti.SetActive(true);

		infoImage.SetActive(true);

		infoCount.SetActive(true);

	

		scoreText2.UpdateText();

		SoundManagerScript.GetInstance().PlayTouchdown();

		// Banner timing: the image hides after 1 s, the counter camera returns 0.25 s later, and
		// the whole panel hides 0.01 s after that.
		yield return new WaitForSeconds(1f);

		infoImage.SetActive(false);

		yield return new WaitForSeconds(0.25f);

		touchdownCounterPauseCamera.SetActive(true);

		yield return new WaitForSeconds(0.01f);

		touchdownInfo.SetActive(false);

	}

}
