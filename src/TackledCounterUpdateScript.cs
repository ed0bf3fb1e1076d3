/*
 * Counts down from 11 once per second after a tackle, beeping at a rising pitch, and shows the
 * game-over camera when the count runs out unless a retry is pending.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TackledCounterUpdateScript : MonoBehaviour {

	Text text;
	int counter = 11;
	public GameObject gameOverCamera;
	public GameObject retryError;
	public AudioSource countdown;
	float pitch;
	public bool retryClicked;
	public SpriteRenderer fade;

	// Use this for initialization
	void Start () {
		fade.enabled = false;
		pitch = 1.0f;
		text = GetComponent<Text> ();
		InvokeRepeating ("UpdateCounter", 0.0F, 1.0F);
	}

	// Update is called once per frame
	void Update () 
	{
		//mute countdown
		if (AppSettings.IsAdPlaying) 
		{
			countdown.volume = 0;
		} 
		else 
		{
			countdown.volume = 1;
		}
	}

	//update counter
	void UpdateCounter()
	{
		// Beeps sound only while the count goes from 11 down to 1, so the pitch climbs from 1.1 to
		// 2.1.
		if (counter > 0 && AppSettings.IsSoundEnabled && !gameOverCamera.activeSelf) 
		{
			pitch += 0.1f;
			countdown.pitch = pitch;
			countdown.Play ();
		}
		//update text
		text.text = counter.ToString();
		//update counter
		if (counter >= 0) {
			counter--;
		} 

		//if counter = 0 gameoverr
		if (counter < 0 && !retryError.activeSelf && !retryClicked) {
			gameOverCamera.SetActive (true);
			CancelInvoke ();
			Debug.Log ("cancelled invoke");
		} 
		if (counter < 0) {
			counter = 0;
		}
	}

}
