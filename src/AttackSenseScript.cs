/*
 * Switches the assigned attackSense object on with StartAttack and off with StopAttack.
 */
using UnityEngine;

public class AttackSenseScript : MonoBehaviour {

	public GameObject attackSense;

	public void StartAttack()
	{
		attackSense.SetActive (true);

	}

	public void StopAttack()
	{
		attackSense.SetActive (false);
	}
}
