/*
 * Makes a sprite blink while blinking is true by switching its alpha between 1 and 0 every
 * blinkingSpeed seconds, and keeps it opaque otherwise.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Invincibility : MonoBehaviour {

    public bool blinking;
    private SpriteRenderer spriteRenderer;
    private bool on = true;
    private float tempTimer;
    private float blinkingDelayTimer;
    private float blinkingSpeed = 0.15f;
    private float alfa;
    private bool isIncreasing;

    /// <summary>
    /// On a restarted level the Animator is turned off, so its animation does not play again.
    /// </summary>
    void Start () {
        if (AppSettings.IsLevelRestarted)
        {
            GetComponent<Animator>().enabled = false;
        }
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
	
	void Update () {
        if (blinking)
        {
            tempTimer += Time.deltaTime;
            // Alpha follows the state from before this frame's toggle, so a flip shows one frame
            // later. With 0.15 s, each visible and hidden phase lasts just over 0.15 s because the
            // excess time is dropped on reset.
            if (on) { alfa = 1f;  } else { alfa = 0f; }
            if (on && tempTimer > blinkingSpeed)
            {
                on = false;
                tempTimer = 0;
            }
            else if(on == false && tempTimer > blinkingSpeed)
            {
                on = true;
                tempTimer = 0;
            }
        }
        else
        {
            alfa = 1f;
        }

        Color color = new Color(1f, 1f, 1f, alfa);
        spriteRenderer.color = color;
    }

    public void disableBlinking()
    {
        blinking = false;
        Color color = new Color(1f, 1f, 1f, 1f);
        gameObject.GetComponent<SpriteRenderer>().color = color;
    }
}
