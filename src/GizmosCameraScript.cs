/*
 * Draws a cyan 12.5 by 20 wire box at this object in the Scene view.
 */
using UnityEngine;

using UnityEngine.UI;



public class GizmosCameraScript : MonoBehaviour

{

	private void OnDrawGizmos()

	{

		Gizmos.color = Color.cyan;

		Gizmos.DrawWireCube(transform.position, new Vector3(12.5f, 20, 0));

	}

}
