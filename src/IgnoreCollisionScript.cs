/*
 * Turns off 2D physics contacts between fixed pairs of layers when the object starts; this applies
 * to every collider on those layers, not just this object.
 */
using UnityEngine;

public class IgnoreCollisionScript : MonoBehaviour
{
    void Start()
    {
        Physics2D.IgnoreLayerCollision(0, 10);
        Physics2D.IgnoreLayerCollision(8, 9);
        Physics2D.IgnoreLayerCollision(9, 10);

        Physics2D.IgnoreLayerCollision(8, 11);
        Physics2D.IgnoreLayerCollision(8, 12);
        Physics2D.IgnoreLayerCollision(9, 11);
        Physics2D.IgnoreLayerCollision(9, 12);
        Physics2D.IgnoreLayerCollision(10, 11);
        Physics2D.IgnoreLayerCollision(11, 12);
        Physics2D.IgnoreLayerCollision(10, 14);
    }
}
