/*
 * Settles a finished game when the game-over screen starts, with AppSettings.Level as the score
 * throughout. It updates lifetime stats in ObscuredPrefs (games since update, running average,
 * best, total, ad and rating counters), advances the three-in-a-row streaks, and reports the score
 * when signed in. Then it shows the best and current score and checks skin unlocks last, after
 * every preference write and the final Save.
 */
using UnityEngine;

using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;




public class GameOverUpdateScript : MonoBehaviour

{

	public Text best;

	public Text actual;

    public GameObject newBest;

    SkinsUnlockChecker skinChecker;



    void Awake()

	{

        // Start needs a SkinsUnlockChecker somewhere in the scene.
        skinChecker = FindObjectOfType<SkinsUnlockChecker>();

    }



	void OnEnable()

	{
		// Resets game speed whenever this screen is shown, so it runs at normal time even if a
		// pause had set the scale to 0.
		Time.timeScale = 1;
	}

	void Start()

	{

		GameOverSound();



		ObscuredPrefs.SetInt("games_since_update", ObscuredPrefs.GetInt("games_since_update") + 1);

		var games_since_update = ObscuredPrefs.GetInt("games_since_update");

		var average_score = ObscuredPrefs.GetFloat("average_score");



		// Incremental mean: an old average of 4 over 2 games, a new count of 3 and a score of 7
		// give (4*2 + 7)/3 = 5. On the first game the old average is multiplied by 0, so its
		// stored default does not matter.
		ObscuredPrefs.SetFloat("average_score", (average_score*(games_since_update-1) + AppSettings.Level) / games_since_update);



		Debug.Log("AVERAGE SCORE = " + ObscuredPrefs.GetFloat("average_score"));



		ObscuredInt bestScore = ObscuredPrefs.GetInt("best");

		

		// Only a strictly higher score counts as a new best; a tie leaves the badge hidden. A new
		// best is saved at once.
		if (AppSettings.Level > bestScore)

		{

			ObscuredPrefs.SetInt("best", AppSettings.Level); ObscuredPrefs.Save();

			Debug.Log("NEW BEST! : " +  ObscuredPrefs.GetInt("best"));



            Debug.Log("newBest before is: " + newBest.activeSelf);

            newBest.SetActive(true);

            Debug.Log("newBest after is: " + newBest.activeSelf);

        }

		else

		{

			newBest.SetActive(false);

        }



		ObscuredPrefs.SetInt("gamesToAd", ObscuredPrefs.GetInt("gamesToAd") + 1);

		ObscuredPrefs.SetInt("gamesToUnityAd", ObscuredPrefs.GetInt("gamesToUnityAd") + 1);

		AppSettings.IsNotFirstLaunch = true;

		int total=ObscuredPrefs.GetInt("total");

		ObscuredPrefs.SetInt("total", total + AppSettings.Level);

		ReportScore();



		//rating control//

		//1=yes || 2=ok later

		if (ObscuredPrefs.GetInt("rate") == 0 || ObscuredPrefs.GetInt("rate") == 2)

		{

			var gamesToRate=ObscuredPrefs.GetInt("gamesToRate");

			ObscuredPrefs.SetInt("gamesToRate", gamesToRate+1);

		}



		//three games in a row achievements//

		if (!ObscuredPrefs.GetBool("12x3"))

		{

			// Each streak check runs only until its achievement is earned; after that its counter
			// stops changing.
			CheckFor12x3();

		}

		if (!ObscuredPrefs.GetBool("10x3"))

		{

			CheckFor10x3();

		}

		if (!ObscuredPrefs.GetBool("9x3"))

		{

			CheckFor9x3();

		}
		if (!ObscuredPrefs.GetBool("7x3"))

		{

			CheckFor7x3();

		}
		if (!ObscuredPrefs.GetBool("6x3"))

		{

			CheckFor6x3();

		}

		if (!ObscuredPrefs.GetBool("5x3"))

		{

			CheckFor5x3();

		}

		if (!ObscuredPrefs.GetBool("3x3"))

		{

			CheckFor3x3();

		}

		ObscuredPrefs.Save();

		best.text = ObscuredPrefs.GetInt("best").ToString();

		actual.text = AppSettings.Level.ToString();

        skinChecker.CheckUnlocks();
	}

	void Update()
	{

	}



	void CheckFor12x3()

	{

		// A score of at least 12 adds one to the streak, and anything lower resets it to 0; three
		// in a row earns 12x3. Example: scores 12, 15, 13 give 1, 2, 3 and unlock it, while 12, 8,
		// 14 end at 1.
		int score = AppSettings.Level;



		var count = ObscuredPrefs.GetInt("12tdinarow");

		if (score >= 12)

		{

			ObscuredPrefs.SetInt("12tdinarow", count + 1);

		}

		else

		{

			ObscuredPrefs.SetInt("12tdinarow", 0);

		}

		if (ObscuredPrefs.GetInt("12tdinarow") >= 3)

		{

			ObscuredPrefs.SetBool("12x3", true);

		}

	}



	void CheckFor10x3()

	{

		int score = AppSettings.Level;
		var count = ObscuredPrefs.GetInt("10tdinarow");

		if (score >= 10)

		{

			ObscuredPrefs.SetInt("10tdinarow", count + 1);

		}

		else

		{

			ObscuredPrefs.SetInt("10tdinarow", 0);

		}

		if (ObscuredPrefs.GetInt("10tdinarow") >= 3)

		{

			ObscuredPrefs.SetBool("10x3", true);

		}

	}
	void CheckFor9x3()

	{

		int score = AppSettings.Level;
		var count = ObscuredPrefs.GetInt("9tdinarow");

		if (score >= 9)

		{

			ObscuredPrefs.SetInt("9tdinarow", count + 1);

		}

		else

		{

			ObscuredPrefs.SetInt("9tdinarow", 0);

		}

		if (ObscuredPrefs.GetInt("9tdinarow") >= 3)

		{

			ObscuredPrefs.SetBool("9x3", true);

		}

	}
	void CheckFor7x3()

	{

		int score = AppSettings.Level;
		var count = ObscuredPrefs.GetInt("7tdinarow");

		if (score >= 7)

		{

			ObscuredPrefs.SetInt("7tdinarow", count + 1);

		}

		else

		{

			ObscuredPrefs.SetInt("7tdinarow", 0);

		}

		if (ObscuredPrefs.GetInt("7tdinarow") >= 3)

		{

			ObscuredPrefs.SetBool("7x3", true);

		}

	}

	void CheckFor6x3()

	{

		int score = AppSettings.Level;
		var count = ObscuredPrefs.GetInt("6tdinarow");

		if (score >= 6)

		{

			ObscuredPrefs.SetInt("6tdinarow", count + 1);

		}

		else

		{

			ObscuredPrefs.SetInt("6tdinarow", 0);

		}

		if (ObscuredPrefs.GetInt("6tdinarow") >= 3)

		{

			ObscuredPrefs.SetBool("6x3", true);

		}

	}

	void CheckFor5x3()

	{

		int score = AppSettings.Level;

		var count = ObscuredPrefs.GetInt("5tdinarow");

		if (score >= 5)

		{

			ObscuredPrefs.SetInt("5tdinarow", count + 1);

		}

		else

		{

			ObscuredPrefs.SetInt("5tdinarow", 0);

		}

		if (ObscuredPrefs.GetInt("5tdinarow") >= 3)

		{

			ObscuredPrefs.SetBool("5x3", true);

		}

	}

	/// <summary>
	/// Same rule with threshold 3; the 10, 9, 7, 6 and 5 checks above differ only in threshold and
	/// keys.
	/// </summary>
	void CheckFor3x3()

	{

		int score = AppSettings.Level;

		var count = ObscuredPrefs.GetInt("3tdinarow");

		if (score >= 3)

		{

			ObscuredPrefs.SetInt("3tdinarow", count + 1);

		}

		else

		{

			ObscuredPrefs.SetInt("3tdinarow", 0);

		}

		if (ObscuredPrefs.GetInt("3tdinarow") >= 3)

		{

			ObscuredPrefs.SetBool("3x3", true);

		}

	}



	void ReportScore() {

		// Reports only when the local user is signed in to the social platform.
		if (Social.localUser.authenticated) {

			SocialController.GetInstance().CheckReportScore();

		}

	}



	void GameOverSound()

	{

		SoundManagerScript.GetInstance().PlayGameOver();

	}

}
