/*
 * After StartCenter is called, it eases the main camera toward a point 4 units above the object
 * named Fight, keeping the camera's own depth. Nothing in this class turns the easing off again.
 */
using UnityEngine;

public class CameraDeathCenterScript : MonoBehaviour {

	private static CameraDeathCenterScript instance;
	private bool isReadyToCenter;
	public float Speed = 2f;
	private GameObject fightAnimation;

	void Awake(){
		instance = this;
	}

	void Start () {
		fightAnimation = GameObject.Find("Fight");
	}

	void Update () {
		if(isReadyToCenter)
		{
			Vector3 center = fightAnimation.transform.position + new Vector3(0,4f, Camera.main.transform.position.z - fightAnimation.transform.position.z);
			// Each frame covers Speed * deltaTime of the remaining distance, for example 2 * 0.016
			// = 0.032, so about 3% per frame.
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, center, Speed * Time.deltaTime);
		}
	}

	public static CameraDeathCenterScript GetInstance()
	{
		return instance;
	}

	public void StartCenter()
	{
		isReadyToCenter = true;
	}
}
