/*
 * Recycles a fixed set of background copies that are stacked upward as the player climbs. When a
 * collider tagged SpawnNext leaves this trigger, NextBackground takes the first inactive copy and
 * places it one step above the last one placed. It gives that copy a random sprite and hands its
 * BackgroundSizeScript to OpponentSpawnScript before calling Spawn. Any other collider that leaves
 * the trigger is deactivated, which returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

struct BackgroundContainter
{
	public GameObject gameObject;
	public BackgroundSizeScript backgroundSizeScript;
}

public class BackgroundPoolerScript : MonoBehaviour {

	public GameObject background;
	public int count = 9;
	/// <summary>
	/// The distance added to currentY for each newly placed background.
	/// </summary>
	private const float bgSize = 129.59f;
	private static BackgroundPoolerScript instance;

	private List<BackgroundContainter> pool;
	/// <summary>
	/// The y of the last background placed; the first NextBackground puts a copy at 59.935375 +
	/// 129.59 = 189.525375.
	/// </summary>
	private float currentY = 59.935375f;
	private int respawns;

	void Awake()
	{
		pool = new List<BackgroundContainter>(count);
		instance = this;
	}

	void Start () {
		// The pool is only filled when a background prefab is assigned; otherwise it stays empty
		// and NextBackground places nothing.
		if(background)
		{
			for (int b = 0; b < count; b++)
			{
				BackgroundContainter tmp;

				GameObject obj = (GameObject)Instantiate(background, background.transform.position, Quaternion.identity);
				obj.SetActive(false);

				tmp.gameObject = obj;
				tmp.backgroundSizeScript = obj.GetComponent<BackgroundSizeScript>();
				pool.Add(tmp);
			}
		}
	}

	void OnTriggerExit2D(Collider2D target)
	{
		if(target.tag == "SpawnNext")
		{
			Debug.Log("SpawnNext");
			Invoke("NextBackground", 0f);
			respawns++;
		}
		else
		{
			target.gameObject.SetActive (false);
		}
	}

	void CreateBackground(){
		// The struct is copied by foreach, but its fields are references, so changes made through
		// the copy reach the real object.
		foreach(BackgroundContainter backgroundContainter in pool){
			if(!backgroundContainter.gameObject.activeInHierarchy){
				backgroundContainter.gameObject.transform.position = new Vector3(
					backgroundContainter.gameObject.transform.position.x,
					backgroundContainter.gameObject.transform.position.y + BackgroundPoolerScript.bgSize
					,0);
				
				backgroundContainter.gameObject.SetActive(true);

				break;
			}
		}
	}

	public static BackgroundPoolerScript GetInstance()
	{
		return instance;
	}

	public void NextBackground()
	{
		foreach(BackgroundContainter backgroundContainter in pool){
			// If every copy is active, nothing is placed and currentY stays unchanged.
			if(!backgroundContainter.gameObject.activeInHierarchy){
				backgroundContainter.gameObject.transform.position = new Vector3(
					backgroundContainter.gameObject.transform.position.x,
					currentY + BackgroundPoolerScript.bgSize
					,0);

				backgroundContainter.gameObject.GetComponent<SpriteRenderer>().sprite = RandomSpriteScript.GetInstance().GetRandomSprite();
				backgroundContainter.gameObject.SetActive(true);
				currentY = backgroundContainter.gameObject.transform.position.y;
				// sizeScript must be set before Spawn so opponents are placed on the background
				// that was just positioned.
				OpponentSpawnScript.GetInstance().sizeScript = backgroundContainter.backgroundSizeScript;
				OpponentSpawnScript.GetInstance().Spawn();
				break;
			}
		}
	}
}
