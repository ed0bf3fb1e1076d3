/*
 * Keeps one persistent sound manager that plays the game's one-shot effects and two looping theme
 * sources and owns the mute state. MuteSound and UnMute change the sources, the muted field,
 * AppSettings.IsSoundEnabled and the saved "sound" pref together, so other scripts can read either
 * the pref or the field. Start restores the saved state, and the very first launch forces sound
 * on.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SoundManagerScript : MonoBehaviour 
{
	static SoundManagerScript instance;
	public bool muted;

	public AudioClip giftOpen;
	public AudioClip trumpet;
	public AudioClip whistle;
	public AudioClip wooBooDoo;
	public AudioClip countdown;
	public AudioClip buttonClick;
	public AudioClip collision1;
	public AudioClip collision2;
	public AudioClip crowd;
	public AudioClip crowdAction;
	public AudioClip gameOver;
	public AudioClip touchdown;


	public AudioSource menuTheme;
	public AudioSource crowdTheme;

	void Awake ()
	{
		// A second manager, for example from reloading a scene that contains one, destroys itself
		// so the first keeps its playing themes and its state.
		if (instance != null && instance != this) 
		{
			Destroy(gameObject);
			return;
		} 

		instance = this;

		// Set by the first manager only: setting it resets audio, which would stop its playing
		// sources when a copy wakes.
		AudioSettings.outputSampleRate = 44100;

		DontDestroyOnLoad (gameObject);
	}

	void Start(){
		if (ObscuredPrefs.GetBool ("sound")) 
		{
			UnMute ();
		} else {
			MuteSound ();
		}

		// This runs after the saved-state branch, so on the first launch sound ends up on whatever
		// that branch chose; the stored flag makes it happen only once.
		if (!ObscuredPrefs.GetBool ("firstLaunchEver")) {
			UnMute ();
			ObscuredPrefs.SetBool ("firstLaunchEver", true);
		}
	}

	void Update()
	{
		if (AppSettings.IsGameStarted) {
			menuTheme.volume = 0.5f;
		} 
	}

	void Play(AudioClip audioClip, float volume)
	{
		// Only the one-shot effects check muted; PlayClipAtPoint creates a temporary source at the
		// world origin that is removed when the clip ends.
		if (!muted) 
		{
			AudioSource.PlayClipAtPoint (audioClip, Vector3.zero, volume);
		}
	}

	void Play(AudioClip audioClip)
	{
		if (!muted) 
		{
			AudioSource.PlayClipAtPoint (audioClip, Vector3.zero);
		}
	}


	//****************** sound control ***************

	public static SoundManagerScript GetInstance()
	{
		return instance;
	}

	public void MuteSound()
	{
		menuTheme.mute = true;
		crowdTheme.mute = true;
		GetComponent<AudioSource> ().mute = true;
		muted = true;
		AppSettings.IsSoundEnabled = false;
		ObscuredPrefs.SetBool ("sound", false);
		ObscuredPrefs.Save ();
	}

	public void UnMute()
	{
		menuTheme.mute = false;
		crowdTheme.mute = false;
		GetComponent<AudioSource> ().mute = false;
		muted = false;
		ObscuredPrefs.SetBool ("sound", true);
		ObscuredPrefs.Save ();
		AppSettings.IsSoundEnabled = true;
	}

	//***************** play audio ******************
	public void PlayGiftOpen()
	{
		Play(giftOpen);
	}

	public void PlayWooBooDoo()
	{
		Play (wooBooDoo);
	}

	public void PlayWhistle()
	{
		Play (whistle, 0.35f);
	}

	public void PlayTrumpet()
	{
		Play (trumpet, 0.35f);
	}

	public void PlayCountdown()
	{
		Play (countdown);
	}

	public void PlayCrowd()
	{
		// The themes ignore muted here and rely on the mute flag that MuteSound and UnMute set on
		// their sources.
		crowdTheme.Play();
	}

	public void StopCrowd()
	{
		crowdTheme.Stop();
	}

	public void PlayButtonClick()
	{
		Play (buttonClick);
	}
	public void PlayGameOver()
	{
		Play (gameOver);
	}

	public void PlayCollision1()
	{
		Play (collision1);
	}

	public void PlayCollision2()
	{
		Play (collision2);
	}

	public void PlayCrowdAction()
	{
		Play (crowdAction);
	}

	public void PlayTouchdown()
	{
		Play (touchdown);
	}

	public void StopMenuTheme()
	{
		menuTheme.Stop ();
	}

	public void PlayMenuTheme()
	{
		menuTheme.Play ();
	}

}
