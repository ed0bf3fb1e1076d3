/*
 * Keeps a single instance across scene loads. The first Awake stores itself and calls
 * DontDestroyOnLoad, and any later copy destroys its whole GameObject.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
    public DontDestroy() {

    }

    static DontDestroy instance = null;

    public static DontDestroy Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake(){
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
}
