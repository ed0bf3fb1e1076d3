/*
 * Shows AppSettings.Level on the attached SpriteFont, rewriting it every frame; UpdateText does
 * the same on demand.
 */
using UnityEngine;

public class InfoUpdateScript : MonoBehaviour
{
    private SpriteFont text;

    void Awake()
    {
        text = GetComponent<SpriteFont>();
    }

    void Update()
    {
        text.SetText(AppSettings.Level.ToString());
    }

    public void UpdateText()
    {
        text.SetText(AppSettings.Level.ToString());
    }
}
