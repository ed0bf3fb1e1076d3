using UnityEngine;

public class CameraFollowScript : MonoBehaviour {
	
	public float FollowSpeedX = 0.75f;
	public float FollowSpeedY = 0.75f;
	public float PlayerDist = 5f;
	Transform player;


	void Start(){
		ScriptManager.cameraFollowScript = this;
	}
	
	void Update () {

		// Read again every frame; AppSettings.PlayerObject must be set before this runs.
		player = AppSettings.PlayerObject.transform;
		
		//get the camera position and player position
		float interpolatedX = Mathf.Lerp(transform.position.x, player.transform.position.x, FollowSpeedX * Time.deltaTime);

		// The camera settles PlayerDist units above the player. At 0.75 and 60 fps it covers about
		// 1.25% of the gap per frame.
		float interpolatedY = Mathf.Lerp(transform.position.y, player.transform.position.y + PlayerDist, FollowSpeedY * Time.deltaTime);
		
		//limit the position of the camera
		interpolatedX = Mathf.Clamp(interpolatedX, -4f, 4f);

		//apply the position to the camera
		transform.position = new Vector3(interpolatedX, interpolatedY, transform.position.z);
		
	}

	
}
