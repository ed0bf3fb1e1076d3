/*
 * Keeps a single instance across scene loads, hides its popup on Start, and exposes show and hide
 * to toggle it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootPopupManager : MonoBehaviour {

	public GameObject popup; 

	public static ShootPopupManager instance;
	// Use this for initialization
	void Start () {

		hide();
		
		if(instance == null)
		{
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);

	}

	public void show(){
		popup.SetActive (true);
		}

	public void hide(){
		popup.SetActive (false);
		}


}
