using UnityEngine;

/// <summary>
/// Keeps the text it is given; the counters set their numbers on it.
/// </summary>
public class SpriteFont : MonoBehaviour {

	public string text = "";

	public void SetText(string value)
	{
		text = value;
	}
}
