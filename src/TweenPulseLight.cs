using UnityEngine;

public class TweenPulseLight : MonoBehaviour {

	//public variables
	public bool positive;
	
	//private variables
	private RectTransform rectTransform;
	
	
	//-------------------------- Start()
	void Start () {
		
		rectTransform = GetComponent<RectTransform>();
		// A negative x scale mirrors the object horizontally, so the positive flag picks the
		// facing. Each leg of the ping-pong takes 0.9 s.
		if(!positive)
			LeanTween.scale(rectTransform, new Vector3(-1.1f, 1.1f, 1.1f), 0.9f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
		else
			LeanTween.scale(rectTransform, new Vector3(1.1f, 1.1f, 1.1f), 0.9f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
		
	}//END Start()
	//--------------------------
	
	
	// Update is called once per frame
	void Update () {
		
	}//END Update()

}//END TweenPulseLight class
