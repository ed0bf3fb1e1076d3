using UnityEngine;

public class ShowChartBotsAds : MonoBehaviour {

	// Set while an interstitial is on screen, so the back key closes it instead of opening the
	// escape menu.
	public static bool shownAdd;
}
