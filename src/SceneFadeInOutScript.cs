/*
 * Drives a full-screen SpriteRenderer overlay that fades toward the black color while easing
 * Time.timeScale down to 0.01, then fades back to clear while easing it up to 1.05. FadeIn and
 * FadeOut only set flags. Update advances whichever fade is active and clears its flag once alpha
 * gets within 0.05 of the target. LateUpdate separately zooms the main camera between sizes 10 and
 * 7.5 while AppSettings.isInAttack is set.
 */
using UnityEngine;

public class SceneFadeInOutScript : MonoBehaviour {


	public Color black;

	private static SceneFadeInOutScript instance;
	private bool fadeIn;
	private bool fadeOut;
	private float tClear;
	private float tBlack;
	/// <summary>
	/// The color lerp factor per frame is fadeSpeed times Time.deltaTime. At 0.016 s the overlay
	/// closes about 12.8% of its remaining gap each frame, and this slows as timeScale shrinks
	/// deltaTime.
	/// </summary>
	private float fadeSpeed = 8f;
	private float timeScaleLow = 0.01f;

	private SpriteRenderer renderer;
	private Animator cameraAnimator;
	private float fadeInInterator;
	private float fadeOutInterator;



	private void Awake()
	{
		renderer = GetComponent<SpriteRenderer>();
		cameraAnimator = Camera.main.GetComponent<Animator>();
		instance = this;
	}

	private void Start()
	{
		renderer.color = Color.clear;
		renderer.enabled = false;
	}

	private void Update()
	{
		if(AppSettings.IsGameOver)
		{
			return;
		}
		
		if(!AppSettings.IsGameStarted)
		{
			return;
		}
		
		if (fadeIn)
		{
			this.tBlack = 0f;
			FadeToBlack();
			cameraAnimator.SetTrigger("FadeIn");
			if(renderer.color.a >= black.a - 0.05f)
			{
				fadeIn = false;
			}
		}


		if( fadeOut)
		{
			this.tClear = 0f;
			FadeToClear();
			cameraAnimator.SetTrigger("FadeOut");
			if(renderer.color.a <= 0.05f)
			{
				renderer.color = Color.clear;
				fadeOut = false;
				renderer.enabled = false;
			}
		}
	}

	private void LateUpdate()
	{
		if(AppSettings.IsGameOver)
		{
			return;
		}
		
		if(!AppSettings.IsGameStarted)
		{
			return;
		}
		
		
		if(AppSettings.isInAttack)
		{
			// LateUpdate runs after Update, so this zoom overrides the size 10 set by the fade
			// methods. At 0.04 per frame, full zoom takes 25 frames.
			Camera.main.orthographicSize = Mathf.Lerp(10f,7.5f,Mathf.Min(fadeInInterator,1));
			fadeInInterator+=0.04f;
			fadeOutInterator = 0f;
		}else
		{
			Camera.main.orthographicSize = Mathf.Lerp(7.5f,10f,Mathf.Min(fadeOutInterator,1));
			fadeOutInterator+=0.04f;
			fadeInInterator = 0f;
		}
	}

	private void FadeToClear()
	{
		tClear+=Time.deltaTime;
		renderer.color = Color.Lerp(renderer.color,Color.clear,fadeSpeed * Time.deltaTime);
		
		Time.timeScale = Mathf.Lerp(Time.timeScale,1.05f ,fadeSpeed * tClear);
		Camera.main.orthographicSize = 10;
	}

	private void FadeToBlack()
	{
		tBlack+=Time.deltaTime;
		if(!AppSettings.isInGoal)
		{
			renderer.color = Color.Lerp(renderer.color,black,fadeSpeed * Time.deltaTime);
			
			Time.timeScale = Mathf.Lerp(Time.timeScale,timeScaleLow ,fadeSpeed * tBlack);
			Camera.main.orthographicSize = 10;
		}
		else
		{
			renderer.color = Color.Lerp(renderer.color,black,fadeSpeed * Time.deltaTime);
			
			Time.timeScale = Mathf.Lerp(Time.timeScale,timeScaleLow ,fadeSpeed * tBlack);
			Camera.main.orthographicSize = 10;
		}
	}

	public static SceneFadeInOutScript GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Only FadeIn enables the renderer. FadeOut relies on Update to disable it once alpha drops to
	/// 0.05.
	/// </summary>
	public void FadeIn()
	{
		// Turn on the fade
		if (renderer)
			renderer.enabled = true;

		fadeIn = true;
		fadeOut = false;
	}

	public void FadeOut()
	{
		fadeOut = true;
		fadeIn = false;
	}
}
