/*
 * Plays the crowd-action sound once, on the first frame the main camera comes within 18 units of
 * this object.
 */
using UnityEngine;

public class TouchdownDistanceCrowdActionScript : MonoBehaviour 
{
	bool isPlay;

	void Update () 
	{
		float distance = Vector3.Distance(transform.position, Camera.main.transform.position);

		if (distance < 18 && !isPlay) 
		{
			Play ();
		}
	}

	void Play()
	{
		SoundManagerScript.GetInstance ().PlayCrowdAction ();
		isPlay = true;
	}
}
