/*
 * Holds static references to the player controller, camera follow and debug camera scripts and
 * toggles all three together. Each field must be assigned elsewhere before either method runs.
 */
using UnityEngine;

public static class ScriptManager
{
	public static OpponentControllScript opponentControllerScript; 
	public static PlayerControllerScript playerController;
	public static CameraFollowScript cameraFollowScript;
	public static DebugCamraMove debugCameraMove;

	public static void TurnOffControl()
	{
		playerController.enabled = false;
		cameraFollowScript.enabled = false; 
		debugCameraMove.enabled = false;
	}
	
	public static void TurnOnControl()
	{
		playerController.enabled = true;
		cameraFollowScript.enabled = true;
		debugCameraMove.enabled = true;
	}
}
