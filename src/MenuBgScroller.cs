/*
 * Scrolls the menu background texture vertically on each unpaused frame. Once the game has
 * started, it pins the offset at 0.6 and disables itself, and a tap inside its zone deactivates
 * the object 5 seconds later.
 */
using UnityEngine;

public class MenuBgScroller : MonoBehaviour {
	float pos;
	public Vector2 touchPos;
	public float delta;
	public float speed;

	public static MenuBgScroller current;

	void Start() {
		current = this;
		Invoke ("DisableControl", 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale != 0) {
			// The offset grows by speed per frame, not per second, and wraps into 0..1: with speed
			// 0.01, 0.995 becomes 1.005 and then 0.005.
			pos = pos + speed;
			if (pos > 1) {
				pos = pos - 1;
			}

			renderer.material.mainTextureOffset = new Vector2 (0, pos);

			if (Input.GetMouseButtonDown (0) && MenuManagerScript.IsMainMenu) {
				Vector3 mPos = Input.mousePosition;
				Vector3 wPos = Camera.main.ScreenToWorldPoint (mPos);
				if (wPos.x > touchPos.x - delta && wPos.x < touchPos.x + delta && wPos.y > touchPos.y - delta && wPos.y < touchPos.y + delta && AppSettings.IsGameStarted) {
					Invoke ("Disable", 5);
				}
			}
	
			if (Input.GetMouseButtonDown (0) && AppSettings.IsGameStarted) {
				renderer.material.mainTextureOffset = new Vector2 (0, 0.6f);
			}

			if (pos > 0.6f && AppSettings.IsGameStarted) {
				renderer.material.mainTextureOffset = new Vector2 (0, 0.6f);
				this.enabled = false;
			}
		}
	}

	void Disable () {
		gameObject.SetActive (false);
	}

	void DisableControl () {
		ScriptManager.TurnOffControl ();
	}
}
