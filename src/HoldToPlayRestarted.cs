using UnityEngine;




/// <summary>
/// Both callbacks are empty, so the component does nothing at run time.
/// </summary>
public class HoldToPlayRestarted : MonoBehaviour

{

	// Use this for initialization

	void Start()
	{
	}



	// Update is called once per frame

	void Update()
	{

	}
}
