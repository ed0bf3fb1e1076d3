/*
 * Sets the attached Text's label to LOG OUT on wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialPopUpLogoutButton : MonoBehaviour
{
	private Text text;

	void Awake ()
	{
		text = GetComponent<Text> ();
		text.text = "LOG OUT";
	}
}
