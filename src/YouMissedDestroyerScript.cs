using UnityEngine;

/// <summary>
/// Any collider tagged "Ball" entering this trigger ends the game.
/// </summary>
public class YouMissedDestroyerScript : MonoBehaviour {
	
	//--------------- Custom Functions ---------------
	


	//Compares the tag the object is colliding with
	//If it collides with the ball, the game is over
	void OnTriggerEnter2D ( Collider2D other ) {

		if (other.tag.Equals("Ball"))
		{
			// The flag is set before ShowGameOver so code reading it sees the game as over.
			AppSettings.IsGameOver = true;
			GameObject.Find("GameController").GetComponent<GameController>().ShowGameOver();
		}
	}//End OnTriggerEnter2D

}//END YouMissedDestroyerScript class
