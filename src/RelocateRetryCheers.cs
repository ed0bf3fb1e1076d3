using UnityEngine;

public class RelocateRetryCheers : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Moves the retry cheers to y = 53 on level 0.
		if (AppSettings.Level == 0) {
			transform.position = new Vector3 (0, 53, 0);
		}
	}

	
	// Update is called once per frame
	void Update ()
	{
		
	}

}
