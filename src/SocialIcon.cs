/*
 * Shows the gpgIcon sprite on this object's Image as soon as it wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialIcon : MonoBehaviour {
	public Sprite gpgIcon;
	public Sprite gcIcon;

	private Image image;

	// Use this for initialization
	void Awake () {
		// Requires an Image on the same GameObject; otherwise the sprite assignment fails.
		image = GetComponent<Image> ();
		image.sprite = gpgIcon;
	}
}
