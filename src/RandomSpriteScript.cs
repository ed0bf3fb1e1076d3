/*
 * Supplies background sprites and switches weather particles; Awake stores the instance that
 * GetInstance returns. GetLastSprite returns AppSettings.LastLevelBackground on its first call per
 * instance and a random sprite after that.
 */
using UnityEngine;

public class RandomSpriteScript : MonoBehaviour
{

	public Sprite[] sprites;
	public Sprite MenuSprite;
	public GameObject particleSnow;
	public GameObject particleRain;
	public GameObject particleLeaf;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
	}

	private bool lastLevelUsed = false;

	/// <summary>
	/// Static, so the no-repeat rule carries across instances; it starts at 0.
	/// </summary>
	private static int lastSprite;
	private static RandomSpriteScript instance;

	public static RandomSpriteScript GetInstance ()
	{
		return instance;
	}

	public Sprite GetRandomSprite ()
	{
		int randomSprite;
		// Redraws until the index differs from the previous pick; Random.Range never returns
		// sprites.Length.
		while (true) {
			randomSprite = Random.Range (0, sprites.Length);
			if (randomSprite != lastSprite)
				break;
		}
		CancelInvoke ();
		lastSprite = randomSprite;
		return sprites [randomSprite];
	}

	private void ActivateRain ()
	{
		// Each particle method leaves at most one effect active and cancels this component's
		// pending Invokes.
		particleLeaf.SetActive (false);
		particleSnow.SetActive (false);
		particleRain.SetActive (true);
		CancelInvoke ();
	}

	private void ActivateSnow ()
	{
		particleLeaf.SetActive (false);
		particleRain.SetActive (false);
		particleSnow.SetActive (true);
		CancelInvoke ();
	}

	private void ActivateLeaf ()
	{
		particleLeaf.SetActive (true);
		particleRain.SetActive (false);
		particleSnow.SetActive (false);
		CancelInvoke ();
	}

	private void DeactivateParticles ()
	{
		particleLeaf.SetActive (false);
		particleRain.SetActive (false);
		particleSnow.SetActive (false);
		CancelInvoke ();
	}

	public Sprite GetDefaultSprite ()
	{
		particleLeaf.SetActive (false);
		particleRain.SetActive (false);
		particleSnow.SetActive (false);
		return MenuSprite;
	}

	public Sprite GetLastSprite ()
	{
		if (!lastLevelUsed) {
			lastLevelUsed = true;
			return AppSettings.LastLevelBackground;
		}
		return GetRandomSprite ();
	}
}
