using UnityEngine;

public class TweenPulse : MonoBehaviour {

	//private variables
	private RectTransform rectTransform;

	
	//-------------------------- Start()
	void Start () {

		rectTransform = GetComponent<RectTransform>();
		// Loops forever between the starting scale and 1.3, taking 0.5 s each way.
		LeanTween.scale(rectTransform, new Vector3(1.3f, 1.3f, 1.3f), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
	
	}//END Start()
	//--------------------------

	
	// Update is called once per frame
	void Update () {
	
	}//END Update()
	
}//END TweenPulse class
