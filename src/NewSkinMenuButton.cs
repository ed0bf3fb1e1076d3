using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewSkinMenuButton : MonoBehaviour {

	public GameObject newSprite;

	// Use this for initialization
	void Start () {
		// Checked 0.1 seconds late on start and on every enable, so the newSkin pref has time to
		// be written first.
		Invoke ("CheckSkins", 0.1f);
	}

	void OnEnable() {
		Invoke ("CheckSkins", 0.1f);
	}

	public void CheckSkins() {
		if(ObscuredPrefs.GetInt("newSkin") > 0) {
			newSprite.SetActive(true);
		}
		else {
			newSprite.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
