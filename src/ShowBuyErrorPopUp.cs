using UnityEngine;
using UnityEngine.UI;

public class ShowBuyErrorPopUp : MonoBehaviour {

	public GameObject errorObject;

	public void ShowError()
	{
		errorObject.SetActive(true);
	}

	public void HideError()
	{
		errorObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
		// The error object starts hidden until ShowError is called.
		HideError();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
