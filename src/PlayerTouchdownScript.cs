/*
 * Turns trigger tags into AppSettings flags. Touchdown raises ShowTouchdownInfo at most once per
 * second through isReady, AttackEnd sets AttackEnd, and GoalEnd clears isInGoal and AttackEnd.
 */
using UnityEngine;

public class PlayerTouchdownScript : MonoBehaviour
{

	private bool isReady = true;

	void OnTriggerEnter2D (Collider2D target)
	{
		if (target.tag == "Touchdown" && isReady) {
			isReady = false;
			Invoke ("Ready", 1);
			AppSettings.ShowTouchdownInfo = true;
		}
			
		if (target.tag == "AttackEnd") {
			Debug.Log ("ATTACK END");
			AppSettings.AttackEnd = true;
		}
		
		if (target.tag == "GoalEnd") {
			Debug.Log ("GOAL END");
			AppSettings.isInGoal = false;
			AppSettings.AttackEnd = false;
		}
	}

	void Ready ()	
	{
		isReady = true;
	}

}
