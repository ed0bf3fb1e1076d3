/*
 * DisableButton makes this object's Button non-interactable and uses Invoke to call EnableButton,
 * which makes it interactable again after disableTime seconds.
 */
using UnityEngine;

public class DisableButtonForFewSeconds : MonoBehaviour {

	float disableTime = 3f;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void DisableButton()
	{
		gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
		Invoke("EnableButton", disableTime);
	}

	void EnableButton()
	{
		gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
	}
}
