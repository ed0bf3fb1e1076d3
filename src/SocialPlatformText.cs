/*
 * Fills the attached Text with a three-line platform label on wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialPlatformText : MonoBehaviour {

	private Text text;

	void Awake () {
		text = GetComponent<Text> ();
		text.text = "GOOGLE\nPLAY\nGAMES";
	}
}
