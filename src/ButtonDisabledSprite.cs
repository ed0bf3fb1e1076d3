/*
 * Every frame sets the Image to the enabled or the disabled sprite to match the Button's
 * interactable state, so the look follows the state without callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDisabledSprite : MonoBehaviour {

	public Sprite enabled;
	public Sprite disabled;

	private Image image;
	private Button button;

	void Awake(){
		image = GetComponent<Image>();
		button = GetComponent<Button>();
	}
	
	void Update () {
		CheckAndChange();
	}

	void CheckAndChange(){
		if(button.interactable)
		{
			image.sprite = enabled;
		}
		else
		{
			image.sprite = disabled;
		}
	}
}
