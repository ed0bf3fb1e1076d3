/*
 * Sets this renderer's starting sprite. In the StartInGame scene, once a last background is
 * stored, it reuses that sprite. On level 0 before the game starts it takes the default sprite.
 * Otherwise it only writes a log line and keeps its sprite.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BackgroundSpriteScript : MonoBehaviour {

	public static BackgroundSpriteScript current;

	void Awake(){
		current = this;
	}
	
	void Start () {
		if (AppSettings.LastLevelBackground && Application.loadedLevelName == "StartInGame") {
			GetComponent<SpriteRenderer>().sprite = RandomSpriteScript.GetInstance().GetLastSprite();
		}else if (AppSettings.Level == 0 && !AppSettings.IsGameStarted) {
			GetComponent<SpriteRenderer>().sprite = RandomSpriteScript.GetInstance().GetDefaultSprite();
		} else {
			{
				Debug.Log("GetRandomSprite() from BackgroundSpriteScript Start()");
			}
		}
	}
}
