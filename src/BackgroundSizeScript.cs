/*
 * Finds its child transforms named W1, W2, H1 and H2 in Awake and maps fractions to world points
 * between them.
 */
using UnityEngine;

public class BackgroundSizeScript : MonoBehaviour {

	private Transform w1, w2;
	private Transform h1, h2;

	void Awake()
	{
		Transform[] allTransforms = this.GetComponentsInChildren<Transform>();
		foreach(Transform tr in allTransforms)
		{
			if(tr.name == "W1")
			{
				w1 = tr;
			}
			if(tr.name == "W2")
			{
				w2 = tr;
			}
			if (tr.name == "H1")
			{
				h1 = tr;
			}
			if (tr.name == "H2")
			{
				h2 = tr;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//returns point p = start + (finish - start)*(value)
	public Vector2 GetPosition(float x, float y)
	{
		// Example: with w1.x = -3, w2.x = 3 and x = 0.5, the result is 3 - 6 * 0.5 = 0. The y
		// value is based on w2's height, not on h1 or h2.
		float px = w2.position.x - (w2.position - w1.position).x*(1 - x);
		float py = w2.position.y - (h2.position - h1.position).y*(1 - y);
		return new Vector2(px, py);
	}
}
