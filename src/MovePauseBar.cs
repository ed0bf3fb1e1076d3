/*
 * Each frame, moves the pause bar left as the level number gains digits: x is 0 below level 10,
 * -55 from 10 to 99 and -135 from 100 on, with y fixed at -80.
 */
using UnityEngine;

public class MovePauseBar : MonoBehaviour {

	private RectTransform rectTransform;
	private Vector3 pos1, pos2, pos3;

	// Use this for initialization
	void Start () {
		rectTransform = GetComponent<RectTransform>();
		pos1 = new Vector3(-55, -80, 0);
		pos2 = new Vector3(-135, -80, 0);
		pos3 = new Vector3(0, -80, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if(AppSettings.Level >= 100) {
			rectTransform.anchoredPosition = pos2;
		}
		else if(AppSettings.Level >= 10) {
			rectTransform.anchoredPosition = pos1;
		}
		else {
			rectTransform.anchoredPosition = pos3;
		}
	}
}
