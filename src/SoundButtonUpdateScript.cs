/*
 * Keeps a sound toggle's icon matched to the saved "sound" pref, checked every frame, and flips
 * the manager's mute state on click.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SoundButtonUpdateScript : MonoBehaviour {

	public Sprite mute;
	public Sprite unMute;

	public Image icon;

	void Start ()
	{
		if (ObscuredPrefs.GetBool ("sound")) 
		{
			icon.sprite = unMute;
		}

		else 
		{
			icon.sprite = mute;
		}
	}

	void Update()
	{
		if (ObscuredPrefs.GetBool ("sound")) 
		{
			icon.sprite = unMute;
		}

		else 
		{
			icon.sprite = mute;	
		}
	}

	public void OnClick ()
	{
		// The click goes by the manager's muted field, while the icon follows the pref that
		// MuteSound and UnMute save alongside it.
		if (SoundManagerScript.GetInstance ().muted) 
		{
			SoundManagerScript.GetInstance ().UnMute ();
		}

		else 
		{
			SoundManagerScript.GetInstance ().MuteSound ();
		}
	}
}
