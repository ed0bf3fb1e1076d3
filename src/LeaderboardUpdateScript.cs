/*
 * Fills two Text columns from the leaderboard at start, one line per entry: a ranked, upper-cased
 * nickname such as "1. NICK" beside its score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardUpdateScript : MonoBehaviour {

    public Text nicknames; 
    public Text points;

	// Use this for initialization
	void Start () {
        nicknames.text = string.Empty;
        points.text = string.Empty;
        // Relies on a LeaderboardSerializer having run Awake; otherwise GetInstance returns null.
        List<KeyValuePair<string, int>> top10 = LeaderboardSerializer.GetInstance().GetTop10();
	    for(int i = 0; i < top10.Count; i++)
        {
            KeyValuePair<string, int> pair = top10[i];
            nicknames.text += (i + 1) + ". " + pair.Key.ToUpper() + "\n";
            points.text += pair.Value + "\n";
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
