/*
 * Adds a listener to this object's Button in Awake, so every click plays the shared button-click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickSoundScript : MonoBehaviour {

	private Button btn;

	void Awake()
	{
		btn = GetComponent<Button>();

		btn.onClick.AddListener(() => 
		{
			ClickSound();
		});
	}

	void ClickSound()
	{
		SoundManagerScript.GetInstance().PlayButtonClick();
	}
}
