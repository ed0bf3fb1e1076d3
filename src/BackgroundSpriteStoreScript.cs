/*
 * Each frame, while the stored last background differs from this sprite, it checks whether the
 * player lies inside this renderer's bounds. If so, it stores this sprite in
 * AppSettings.LastLevelBackground.
 */
using UnityEngine;

public class BackgroundSpriteStoreScript : MonoBehaviour {

	public static GameObject PlayerObject;
	private SpriteRenderer renderer;

	void Start () {
		renderer = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		PlayerObject = AppSettings.PlayerObject; 
		// Sprites are compared by name, so a different sprite with the same name counts as already
		// stored.
		if (AppSettings.LastLevelBackground == null || AppSettings.LastLevelBackground.name != renderer.sprite.name) {

			if (PlayerObject) {
				// Every bound test is strict, so a player exactly on an edge does not count as
				// inside.
				if (PlayerObject.transform.position.x > renderer.bounds.min.x) {
					if (PlayerObject.transform.position.x < renderer.bounds.max.x) {
						if (PlayerObject.transform.position.y > renderer.bounds.min.y) {
							if (PlayerObject.transform.position.y < renderer.bounds.max.y) {
								AppSettings.LastLevelBackground = renderer.sprite;
							}
						}
					}
				}
			}
		}
	}
}
