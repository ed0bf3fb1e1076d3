/*
 * For players with fewer than two games played, switches the button to the removeAds sprite and
 * uses removeAdsPressed for its pressed state only. Players with two or more keep the button's
 * current sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class RemoveAdsSwitchSprite : MonoBehaviour
{

	public Sprite removeAds;
	public Sprite removeAdsPressed;

	// Use this for initialization
	void Start ()
	{	
		if(ObscuredPrefs.GetInt("gamesplayed") < 2){
			SpriteState spriteState = new SpriteState();
			spriteState.disabledSprite = removeAds;
			spriteState.highlightedSprite = removeAds;
			spriteState.pressedSprite = removeAdsPressed;
			
			GetComponent<Image> ().sprite = removeAds;
			GetComponent<Button> ().spriteState = spriteState;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
