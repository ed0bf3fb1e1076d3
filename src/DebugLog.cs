/*
 * Has no behaviour: its constructor and all its Unity event methods are empty.
 */
using UnityEngine;

public class DebugLog : MonoBehaviour {

	public DebugLog()
    {
        
    }

	void Start () {
	}
	
	void Update () {
	}

	void OnGUI(){
	}
}
