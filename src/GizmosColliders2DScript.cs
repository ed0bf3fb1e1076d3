/*
 * Outlines this object's 2D box collider in blue and circle collider in red in the Scene view.
 */
using UnityEngine;

using UnityEngine.UI;



public class GizmosColliders2DScript : MonoBehaviour

{

	private BoxCollider2D box2D;

	private CircleCollider2D circle2D;

	private void OnDrawGizmos()

	{

		box2D = GetComponent<BoxCollider2D>();

		circle2D = GetComponent<CircleCollider2D>();



		if (box2D)

		{

			Gizmos.color = Color.blue;

			// Drawn at the transform position only, so collider offset and scale are not
			// reflected.
			Gizmos.DrawWireCube(transform.position, box2D.size);

		}

		if (circle2D)

		{

			Gizmos.color = Color.red;

			Gizmos.DrawWireSphere(transform.position, circle2D.radius);

		}

	}

}
