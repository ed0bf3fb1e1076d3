/*
 * Spawns waves of small and big opponents from the pools, using the level table in LevelList. The
 * first wave comes 0.5 s after Start, and each later wave comes 0.5 s after a Spawn call made
 * through GetInstance. Each wave reads the entry at actualLevel, which starts at AppSettings.Level
 * and goes up by one per wave. All opponents in a wave share one color, picked at random from four
 * values.
 */
using UnityEngine;

public class OpponentSpawnScript : MonoBehaviour {
	public GameObject[] Enemies;
	public BackgroundSizeScript sizeScript;
	public GameObject player;
	private int actualLevel;
	private static OpponentSpawnScript instance;
	
	public int prevColor = 0;

	void Start () {
		instance = this;
		Invoke("SpawnWaveFirst", 0.5f);
		actualLevel = AppSettings.Level;
		player = AppSettings.PlayerObject;
	}
	
	void Update () {
		
	}
	
	void SpawnWave() {
		int[] colors = {0, 2, 4, 6};
		
		// Range(0, 4) picks an index from 0 to 3.
		int colorKeeper = colors[Random.Range(0,colors.Length)];
		
		// The goalkeeper takes the color of the previous wave's opponents, held in prevColor,
		// while this wave's opponents get the new colorKeeper.
		GoalkeeperManager.getInstance().updateGoalkeeper(prevColor);
		
		switch (prevColor){
		case 0:
			MonoBehaviour.print("Change Keeper: RED");
			break;
		case 2:
			MonoBehaviour.print("Change Keeper: BLACK");
			break;
		case 4:
			MonoBehaviour.print("Change Keeper: BLUE");
			break;
		case 6:
			MonoBehaviour.print("Change Keeper: VIOLET");
			break;
		
		default:
			break;
		}
		
		prevColor = colorKeeper;

		// For each setup, es small and eb big opponents are placed at random points inside its
		// width and height ranges, at z -1. The entry at actualLevel must exist: starting at level
		// 3, the first wave reads entry 3 and the next one reads entry 4.
		for(int i = 0; i < LevelList.List[actualLevel].Enemies.Length; i++) {
			Setup setup = LevelList.List[actualLevel].Enemies[i];
			for(int j = 0; j < setup.es; j++) {
				Vector2 pos = sizeScript.GetPosition(Random.Range(setup.w1, setup.w2), Random.Range(setup.h1, setup.h2));
				GameObject enemySmall = EnemyPoolerScript.current.GetPooledObject(colorKeeper);
				enemySmall.transform.position = new Vector3(pos.x, pos.y, -1);
				enemySmall.SetActive(true);
			}
			for(int k = 0; k < setup.eb; k++) {
				Vector2 pos = sizeScript.GetPosition(Random.Range(setup.w1, setup.w2), Random.Range(setup.h1, setup.h2));
				GameObject enemyBig = EnemyBigPoolerScript.current.GetPooledObject(colorKeeper);
				enemyBig.transform.position = new Vector3(pos.x, pos.y, -1);
				enemyBig.SetActive(true);
			}
		}
		actualLevel++;
	}
	
	void SpawnWaveFirst() {
		int[] colors = {0, 2, 4, 6};
		
		int colorKeeper = colors[Random.Range(0,colors.Length)];
		
		// Only the first wave gives the goalkeeper the same color as its own opponents.
		GoalkeeperManager.getInstance().updateGoalkeeper(colorKeeper);

		prevColor = colorKeeper;
		
		for (int i = 0; i < LevelList.List [actualLevel].Enemies.Length; i++) {
			Setup setup = LevelList.List [actualLevel].Enemies [i];
			for (int j = 0; j < setup.es; j++) {
				Vector2 pos = sizeScript.GetPosition (Random.Range (setup.w1, setup.w2), Random.Range (setup.h1, setup.h2));
				GameObject enemySmall = EnemyPoolerScript.current.GetPooledObject(colorKeeper);
				enemySmall.transform.position = new Vector3 (pos.x, pos.y, -1);
				enemySmall.SetActive (true);
			}
			for (int k = 0; k < setup.eb; k++) {
				Vector2 pos = sizeScript.GetPosition (Random.Range (setup.w1, setup.w2), Random.Range (setup.h1, setup.h2));
				GameObject enemyBig = EnemyBigPoolerScript.current.GetPooledObject(colorKeeper);
				enemyBig.transform.position = new Vector3 (pos.x, pos.y, -1);
				enemyBig.SetActive (true);
			}
		}
		actualLevel++;
	}
	
	public static OpponentSpawnScript GetInstance () {
		return instance;
	}
	
	public void Spawn() {
		Invoke ("SpawnWave", 0.5f);
	}
}
