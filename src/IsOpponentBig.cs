using UnityEngine;

public class IsOpponentBig : MonoBehaviour {

    /// <summary>
    /// Only a flag for other scripts to read; Start and Update do nothing.
    /// </summary>
    public bool isBig = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
