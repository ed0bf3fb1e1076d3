using UnityEngine;

/// <summary>
/// Draws a number with sprite glyphs; keeps the text it was given.
/// </summary>
public class SpriteFont : MonoBehaviour {

	public string text = "";

	public void SetText(string value)
	{
		text = value;
	}
}
