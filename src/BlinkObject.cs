/*
 * Toggles starsContainer on or off whenever more than blinkTime seconds of scaled time have
 * passed, then starts counting from zero again.
 */
using UnityEngine;

public class BlinkObject : MonoBehaviour {

	public GameObject starsContainer;
	public float blinkTime;
	private float accumTime;

	void Update(){
		accumTime += Time.deltaTime;

		if(accumTime > blinkTime){
			if(starsContainer.activeSelf){
				starsContainer.SetActive(false);
			}else{
				starsContainer.SetActive(true);
			}
			accumTime = 0f;
		}
	}
}
