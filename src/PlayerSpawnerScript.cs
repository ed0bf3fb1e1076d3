/*
 * Builds one inactive player instance for each prefab in pooledTypes under playerHolder, then
 * shows one of them as the current skin. Each switch deactivates every instance, activates the
 * chosen one and publishes it to AppSettings.PlayerObject, AppSettings.ActualPlayerSkin and
 * ScriptManager.playerController. Awake stores the static instance that GetInstance returns.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerSpawnerScript : MonoBehaviour
{

	private static PlayerSpawnerScript instance = null;
	public Transform playerHolder;
	public GameObject[] pooledTypes;
	public List<GameObject> pooledObjects;
	/// <summary>
	/// World y at which every pooled player is placed, at z = -1.
	/// </summary>
	public float SpawnPosition = -22.18f;
	/// <summary>
	/// Index of the shown instance; -1 until one is shown.
	/// </summary>
	public int actualPlayer = -1;

	void Awake ()
	{
		instance = this;
		pooledObjects = new List<GameObject> (pooledTypes.Length);
		// One below the saved skin, because Start calls ShowNext, which adds one: a saved 2 gives
		// 1, then index 2 is shown.
		actualPlayer=ObscuredPrefs.GetInt("currentSkin")-1;
	}

	// Use this for initialization
	void Start ()
	{
		foreach (var pooledType in pooledTypes) {
			GameObject player = Instantiate (pooledType);
			AppSettings.isInAttack = false;
			player.transform.position = new Vector3 (0, SpawnPosition, -1);
			player.SetActive (false);
			// Controllers start disabled; each copy waits hidden at the spawn line until it is
			// shown.
			player.GetComponent<PlayerControllerScript> ().enabled = false;
			player.transform.SetParent (playerHolder);
			pooledObjects.Add (player);
		}

		ShowNext ();
		// On a restarted level 0, the shown player is moved to y = 55.5.
		if (AppSettings.IsLevelRestarted && AppSettings.Level == 0) {
			AppSettings.PlayerObject.transform.position = new Vector3 (0, 55.5f, -1);
		}
	}

	void SelectCurrentSkin(){
		actualPlayer=ObscuredPrefs.GetInt("currentSkin");
		Debug.Log("current skin = "+actualPlayer);
		pooledObjects [actualPlayer].SetActive (true);
		AppSettings.PlayerObject = pooledObjects [actualPlayer];
		ScriptManager.playerController = AppSettings.PlayerObject.GetComponent<PlayerControllerScript> ();
		AppSettings.ActualPlayerSkin=actualPlayer;

	}
	/// <summary>
	/// Shows skinID directly and saves it as currentSkin; skinID must be a valid index into
	/// pooledObjects. ShowNext and ShowPrevious do not save it.
	/// </summary>
	public void SelectSkin(int skinID){
		foreach (var pooledObject in pooledObjects) {
			pooledObject.SetActive (false);
		}
		if (actualPlayer + 1 > pooledObjects.Count - 1) {
			actualPlayer = -1;	
		}
		actualPlayer = skinID;
		Debug.Log("changing skin to = "+actualPlayer);
		pooledObjects [actualPlayer].SetActive (true);
		AppSettings.PlayerObject = pooledObjects [actualPlayer];
		ScriptManager.playerController = AppSettings.PlayerObject.GetComponent<PlayerControllerScript> ();
		AppSettings.ActualPlayerSkin=actualPlayer;
		ObscuredPrefs.SetInt("currentSkin",actualPlayer);
	}
	// Update is called once per frame
	void Update ()
	{

	}

	public static PlayerSpawnerScript GetInstance ()
	{
		return instance;
	}

	public void ShowNext ()
	{
		foreach (var pooledObject in pooledObjects) {
			pooledObject.SetActive (false);
		}
		// Wraps past the last index back to 0: with 3 instances, 2 becomes -1 and then 0.
		if (actualPlayer + 1 > pooledObjects.Count - 1) {
			actualPlayer = -1;	
		}
		actualPlayer++;
		pooledObjects [actualPlayer].SetActive (true);
		pooledObjects [actualPlayer].GetComponent<Animator> ().enabled = true;
		AppSettings.PlayerObject = pooledObjects [actualPlayer];
		ScriptManager.playerController = AppSettings.PlayerObject.GetComponent<PlayerControllerScript> ();
		AppSettings.ActualPlayerSkin = actualPlayer;
	}

	public void ShowPrevious ()
	{
		foreach (var pooledObject in pooledObjects) {
			pooledObject.SetActive (false);
		}

		// Wraps below 0 to the last index: 0 becomes Count and then Count-1.
		if (actualPlayer - 1 < 0) {
			actualPlayer = pooledObjects.Count;	
		}
		actualPlayer--;
		pooledObjects [actualPlayer].SetActive (true);
		AppSettings.PlayerObject = pooledObjects [actualPlayer];
		ScriptManager.playerController = AppSettings.PlayerObject.GetComponent<PlayerControllerScript> ();
		AppSettings.ActualPlayerSkin = actualPlayer;
	}
}
