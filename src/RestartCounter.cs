/*
 * Runs a countdown on this Text, ticking every 0.667 seconds from Start, then slides the panel
 * away and turns off the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartCounter : MonoBehaviour
{
	
	public GameObject canvas;
	public RectTransform panel;

	public AudioSource countdown;

	private int counter = 5;
	private Text text;
	private float pitch;

	// Use this for initialization
	void Start ()
	{
		pitch = 1;
		text = GetComponent<Text> ();
		InvokeRepeating ("UpdateCounter", 0f, 0.667f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void UpdateCounter ()
	{
		// counter starts at 5, so the ticks show 3, 3, 3, 2, 1, 0. Beeps play on counter 3, 2 and
		// 1 at pitch 1.25, 1.5 and 1.75, and the tick that shows 0 calls TweenAway.
		if (counter > 0 && counter < 4 && AppSettings.IsSoundEnabled) {
			pitch += 0.25f;
			countdown.pitch = pitch;
			countdown.Play ();
		}
		if (counter > 3) {
			text.text = "3";
		} else {
			text.text = counter.ToString ();
		}
		if (counter >= 0) {
			counter--;
		}
		if (counter < 0) {
			counter = 0;
			TweenAway ();
		}
		TweenTick ();
	}

	void TweenIn ()
	{
		LeanTween.scale (panel, Vector3.one, 0.3f).setEase (LeanTweenType.easeInSine);
	}

	void TweenTick ()
	{
	}

	void TweenAway ()
	{
		// Moves the panel to (0, 900) over 0.4 s; the canvas is turned off 0.1 s after the move
		// ends.
		LeanTween.move (panel, new Vector3 (0, 900, 0), 0.4f).setEase (LeanTweenType.easeOutQuad);
		Invoke ("DisableRestartScreen", 0.5f);
	}

	void DisableRestartScreen ()
	{
		canvas.SetActive (false);
	}

}
