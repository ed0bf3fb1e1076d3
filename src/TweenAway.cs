using UnityEngine;

public class TweenAway : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}//END Start()

	
	// Update is called once per frame
	void Update () {
	
	}//END Update()

	private void TweenPanelAway()
	{
		// Invoke finds the method by name, so it must stay named DisableRestartScreen.
		Invoke("DisableRestartScreen", 0.5f);
	}//END TweenPanelAway()

}//END TweenAway_
