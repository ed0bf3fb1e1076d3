/*
 * Moves this object up at speed units per second once the game has started.
 */
using UnityEngine;

public class PlayerIdleMoveScript : MonoBehaviour
{

	public float speed;

	void Update ()
	{
		if (AppSettings.IsGameStarted) {
			transform.Translate (Vector3.up * Time.deltaTime * speed);
		}
	}
}
