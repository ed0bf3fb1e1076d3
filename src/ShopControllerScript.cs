/*
 * Drives the team-skin shop screen. The skin shown is always read from
 * AppSettings.ActualPlayerSkin. UpdateShop maps it to a caption and team name, to a locked or
 * selectable state from a per-skin ObscuredPrefs bool, and to which arrow buttons are
 * interactable. The last pooled type is a special unlock-all entry with its own buttons. Holding
 * an arrow repeats ShowNext or ShowPrevious on the spawner at a rising rate, and the like button
 * opens a Facebook page and then unlocks a skin.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopControllerScript : MonoBehaviour {


	private static ShopControllerScript instance;

	private bool leftButtonDown = false;
	private bool rightButtonDown = false;
	private float buttonDownTimer = 0f;

	public SkinsUnlockChecker skinChecker;
	public GameObject newSkinOnButton;
	public Button back;
	public Button foreward;
	public Button unlock;
	public GameObject select;
	public GameObject selectLocked;
	public Text selectText;
	public Sprite selectSprite;
	public Sprite signSprite;
	public GameObject like;
	public GameObject newSkin;
	public GameObject restoreFlag;
	public GameObject restorePopUp;
	public Text total;
	public Text best;
	public Text infoText;
	public Text nameText;
	public PlayerSpawnerScript spawnerScript;
	public bool[] isNew;
	public CheckInternetConnection internetConnection;
	public GameObject likeError;

	private int skinID;

	private float scrollSpeed = 1f;
	/// <summary>
	/// Indexed by skin id, as names is. Both hold 21 entries, so an id above 20 would throw.
	/// </summary>
	string[] texts = {"UNLOCKED", //0 - Default
						"SCORE 1 GOAL",//1
						"SCORE 2 GOALS",//2
						"SCORE 4\nOR\nTOTAL GOALs 15",//3
						"SCORE 5\nOR\nTOTAL GOALs 30",//4
						"SCORE 6\nOR\nTOTAL GOALs 45",//5
						"SCORE 3 GOALs\n3 TIMES\nIN A ROW",//6
						"SCORE 5 GOALs\n3 TIMES\nIN A ROW",//7
						"SCORE 7\nOR\nTOTAL GOALs 70",//8
						"SCORE 8\nOR\nTOTAL GOALs 80",//9
						"SCORE 6 GOALs\n3 TIMES\nIN A ROW",//10
						"SCORE 9\nOR\nTOTAL GOALs 90",//11
						"SCORE 10\nOR\nTOTAL GOALs 100",//12
						"SCORE 12\nOR\nTOTAL GOALs 110", //13
						"SCORE 7 GOALs\n3 TIMES\nIN A ROW", //14
						"SCORE 13\nOR\nTOTAL GOALs 120",//15
						"SCORE 15\nOR\nTOTAL GOALs 130",//16
						"SCORE 9 GOALs\n3 TIMES\nIN A ROW",//17
						"SCORE 10 GOALs\n3 TIMES\nIN A ROW",//18
						"SCORE 17\nOR\nTOTAL GOALs 140",//19
						"UNLOCK ALL\nTEAMS!"
	};

	string[] names = {"AMSTERDAM",
						"WARSAW",
						"MOSCOW",
						"GLASGOW",
						"INTER",
						"LISBON",
						"LIVERPOOL",
						"LONDON CLUB",
						"LONDON FC",
						"LYON",
						"TURIN",
						"MANCHESTER",
						"MILAN",
						"DORTMUND",
						"MUNICH",
						"PARIS",
						"ROMA",
						"SCHALKE",
						"MADRID",
						"BARCELONA",
						"UNLOCK ALL"
	};


	private void Awake()
	{
		instance = this;

		// Key "0" marks the default skin as owned on every launch, so skin 0 always reads as
		// selectable in UpdateShop.
		ObscuredPrefs.SetBool("0",true);
	}



	private void OnEnable()
	{
		selectText.text = "SELECT";
		// Arrays are reference types, so this shares the checker's static array instead of copying
		// it. ReCheckAfterBuyingUnlockAll reads it again after a purchase.
		isNew = SkinsUnlockChecker.isNew;
		UpdateShop();

	}
	
	private void Start ()
	{

		best.text = ObscuredPrefs.GetInt("best").ToString();
		total.text = ObscuredPrefs.GetInt("total").ToString();

		// Each arrow click plays the button sound and redraws the shop for the current skin.
		back.onClick.AddListener(() => 
		                         {
			LeftButton();
		});		
		
		foreward.onClick.AddListener(() => 
		                             {
			RightButton();
		});


		if(ObscuredPrefs.GetBool("unlock_all"))
		{
			skinChecker.CheckUnlocks();
		}

	}

	public void ReCheckAfterBuyingUnlockAll()
	{
		isNew = SkinsUnlockChecker.isNew;
	}





	public void LeftButton()
	{
		skinID = AppSettings.ActualPlayerSkin;
		SoundManagerScript.GetInstance().PlayButtonClick();
		UpdateShop();
	}
	
	public void RightButton()
	{
		skinID = AppSettings.ActualPlayerSkin;
		SoundManagerScript.GetInstance().PlayButtonClick();
		UpdateShop();
	}
	
	private void UpdateShop()
	{
		skinID = AppSettings.ActualPlayerSkin;

		Debug.Log("skin ID = " + skinID);

		infoText.text = texts[skinID];
		nameText.text = names[skinID];
		
		// The last pooled type is the unlock-all entry, and it is the only one that shows the
		// restore flag.
		if(skinID == spawnerScript.pooledTypes.Length - 1)
		{
			restoreFlag.SetActive(true);
		}
		else
		{
			restoreFlag.SetActive(false);
		}

		like.SetActive(false);

		// Ownership is stored as a bool under the skin index written as text, for example key "5"
		// for skin 5.
		if(ObscuredPrefs.GetBool(skinID.ToString()))
		{
			SwitchSelect(true);
			infoText.text = texts[skinID];

		}
		else
		{
			SwitchSelect(false);
		}

		// At skin 0 the back arrow stays usable unless unlock_all is owned. At the last team
		// (Length - 2) forward is disabled.
		if(skinID == 0)
		{
			SwitchForeward(true);
			if(ObscuredPrefs.GetBool("unlock_all"))
			{
				SwitchBack(false);
			}
			else
			{
				SwitchBack(true);
			}

		}
		else if(skinID == spawnerScript.pooledTypes.Length - 2)
		{
			SwitchForeward(false);
			SwitchBack(true);
		}
		else
		{
			SwitchForeward(true);
			SwitchBack(true);
		}

		// This runs after the arrow logic so the unlock-all entry overrides it: forward on, back
		// off, both select objects hidden, and the unlock button shown again after SwitchSelect
		// hid it.
		if(skinID == spawnerScript.pooledTypes.Length - 1)
		{
			Debug.Log("Unlock All");
			SwitchForeward(true);
			SwitchBack(false);
			select.SetActive(false);
			selectLocked.SetActive(false);

			unlock.gameObject.SetActive(true);
		}

		Debug.Log("skinid" +skinID);
		// Skin 0 never shows the new badge. Every other skin reads isNew at its index.
		if(skinID > 0)
		{
			Debug.Log("skinid2" +skinID);
			if(isNew[skinID])
			{
				newSkin.SetActive(true);
			}
			else
			{
				newSkin.SetActive(false);
			}
		}
		else
		{
			newSkin.SetActive(false);
		}

		// The badge on the shop button shows while the stored newSkin index is above the viewed
		// skin. For example, newSkin 7 shows it for skins 0 to 6.
		if(ObscuredPrefs.GetInt("newSkin") > skinID)
		{
			newSkinOnButton.SetActive(true);
		}
		else
		{
			newSkinOnButton.SetActive(false);
		}
		
	}

	private void ProcessQuickScroll()
	{
		if(rightButtonDown)
		{
			buttonDownTimer+= Time.deltaTime;
			// The repeat delay is 0.5 / scrollSpeed, and each repeat raises the speed until it
			// reaches 4. Starting from speed 1, the delays run 0.5, 0.25, about 0.17, then 0.125
			// s.
			if(buttonDownTimer >= 0.5f / scrollSpeed)
			{
				if(skinID < 22)
				{
					// RightButton re-reads AppSettings.ActualPlayerSkin after ShowNext and redraws
					// the shop.
					spawnerScript.ShowNext();
					RightButton();
				}
				buttonDownTimer = 0f;
				if(scrollSpeed<4)
				{
					scrollSpeed++;
				}
			}
		}
		else if(leftButtonDown)
		{
			buttonDownTimer+= Time.deltaTime;
			if(buttonDownTimer >= 0.5f / scrollSpeed)
			{
				if(skinID > 0)
				{
					spawnerScript.ShowPrevious();
					LeftButton();
				}
				buttonDownTimer = 0f;
				if(scrollSpeed<4)
				{
					scrollSpeed++;
				}
			}
		}

	}


	private void Update()
	{
		ProcessQuickScroll();
	}

	void SwitchBack(bool isEnabled)
	{
		if(isEnabled)
		{
			back.interactable = true;
		}
		else
		{
			back.interactable = false;
		}
	}
	void SwitchForeward(bool isEnabled)
	{
		if(isEnabled)
		{
			foreward.interactable = true;
		}
		else
		{
			foreward.interactable = false;
		}
	}
	void SwitchSelect(bool isEnabled)
	{
		if(isEnabled)
		{
			select.SetActive(true);
			selectLocked.SetActive(false);
		}
		else
		{
			select.SetActive(false);
			selectLocked.SetActive(true);
		}
		unlock.gameObject.SetActive(false);
	}



	
	public void LikeButtonUnlock()
	{
		if(internetConnection.internetConnection)
		{
			// Both calls are scheduled at once: the page opens after 0.1 s and ChangeLikeToSelect
			// runs at 2 s.
			Invoke("LikeUnlock", .1f);
			Invoke("ChangeLikeToSelect", 2f);
		}
		else
		{
			ShowLikeError();
		}
	}
	
	private void LikeUnlock()
	{

		ObscuredPrefs.SetBool("liked",true);
		ObscuredPrefs.Save();
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}
	
	private void ChangeLikeToSelect()
	{
		// The unlock is saved before the buttons change, and achievements are checked only when
		// the social user is signed in.
		ObscuredPrefs.SetBool("37", true);
		Debug.Log("unlocking HERO by button");
		ObscuredPrefs.Save();
		like.SetActive(false);
		select.gameObject.SetActive(true);
		if(Social.localUser.authenticated)
		{
			SocialController.GetInstance().CheckAchievements();
		}
	}

	private void ShowLikeError()
	{
		likeError.SetActive(true);
	}
	
	public void HideLikeError()
	{
		likeError.SetActive(false);
	}

	public void RightButtonDown()
	{
		rightButtonDown = true;
	}

	public void LeftButtonDown()
	{
		leftButtonDown = true;
	}

	public void RightButtonUp()
	{
		// Releasing clears the timer and sets the speed to 2, so the first repeat of the next hold
		// waits 0.25 s.
		rightButtonDown = false;
		buttonDownTimer = 0f;
		scrollSpeed = 2f;
	}
	
	public void LeftButtonUp()
	{
		leftButtonDown = false;
		buttonDownTimer = 0f;
		scrollSpeed = 2f;
	}

	public void CheckUnlocksAfterBuying()
	{
		// Re-runs the unlock check only when unlock_all is stored, the same test Start applies.
		if(ObscuredPrefs.GetBool("unlock_all"))
		{
			skinChecker.CheckUnlocks();
		}
	}

	public static ShopControllerScript GetInstance()
	{
		return instance;
	}

	



}
