using UnityEngine;

public class TweenLogo : MonoBehaviour {

	//private variables
	private RectTransform rectTransform;

	//-------------------------- Functions --------------------------

	
	//-------------------------- Start()
	void Start () {

		rectTransform = GetComponent<RectTransform>();
		// Starting from zero scale makes the logo grow in. The spring ease overshoots 1 before
		// settling, after a 0.1 s delay.
		rectTransform.localScale = Vector3.zero;
		LeanTween.scale(rectTransform, Vector3.one, 0.5f).setEase(LeanTweenType.easeSpring).setDelay(0.1f);
	
	}//END Start()
	//--------------------------


	void OnLevelWasLoaded () {
		
	}//END OnLevelWasLoaded()


	// Update is called once per frame
	void Update () {
	
	}//END Update()

}//END TweenLogo class
