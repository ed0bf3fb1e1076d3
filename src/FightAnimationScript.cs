/*
 * Exposes its GameObject statically through GetObject, and Disable deactivates that object.
 */
using UnityEngine;

public class FightAnimationScript : MonoBehaviour {

	private static GameObject obj;

	void Awake(){
		obj = gameObject;
	}

	public static GameObject GetObject()
	{
		return obj;
	}

	void Disable()
	{
		gameObject.SetActive(false);
	}
}
