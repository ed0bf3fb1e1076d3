using UnityEngine;

public class CheckInternetConnection : MonoBehaviour {

	public bool internetConnection;

	void Start () {
		Check();
		// Rechecked every second, so a connection that comes back is seen without a restart.
		InvokeRepeating("Check", 1f, 1f);
	}

	void Check () {
		internetConnection = Application.internetReachability != NetworkReachability.NotReachable;
	}
}
