/*
 * Shows the current level on a SpriteFont; it is hidden while the game has not started and shown
 * again when the level restarts or through a zero-delay Invoke.
 */
using UnityEngine;

public class TouchdownCounterUpdateScript : MonoBehaviour {

	private SpriteFont text;

	void OnEnable()
	{
		if (text != null) 
		{
			text.SetText (AppSettings.Level.ToString ());
		}
	}

	void Awake()
	{
		text = gameObject.GetComponent<SpriteFont> ();
		if (text != null) {
			text.SetText (AppSettings.Level.ToString ());
		}
	}

	void Start () 
	{
		text = gameObject.GetComponent<SpriteFont> ();
	}

	void Update()
	{
		text.SetText(AppSettings.Level.ToString());

		if (AppSettings.IsGameStarted == false) {
			text.enabled = false;
		}

		if (AppSettings.IsLevelRestarted) {
			text.enabled = true;
		} else {
			// When the level was not restarted, StartObj re-enables the text through Invoke, so
			// the hiding above lasts only until that call runs.
			Invoke ("StartObj", 0);
		}
	}

	public void UpdateText()
	{
		text.SetText(AppSettings.Level.ToString());	
	}

	private void StartObj(){
		text.enabled = true;
	}
}
