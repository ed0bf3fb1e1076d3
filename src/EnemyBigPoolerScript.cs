/*
 * At Start, creates pooledAmount inactive copies of each of the first eight pooledTypes under
 * opponentHolder. The copies are stored type by type, so type a fills indexes a * pooledAmount up
 * to (a + 1) * pooledAmount - 1. GetPooledObject returns the first inactive copy it finds.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBigPoolerScript : MonoBehaviour {

	public static EnemyBigPoolerScript current;
	public Transform opponentHolder;
	public GameObject[] pooledTypes;
	public int pooledAmount = 20;
	public int color;
	public int skin;
	List<GameObject> pooledObjects;
	GameObject pooledObject;

	void Awake(){
		current = this;
	}

	// Use this for initialization
	void Start () {
		pooledObjects = new List<GameObject>(pooledAmount * 8);
		for(int a = 0; a < 8; a++)
		{
			for(int i = 0; i < pooledAmount; i++)
			{
				pooledObject = Instantiate(pooledTypes[a]);
				pooledObject.SetActive(false);
				pooledObject.transform.SetParent(opponentHolder);
				pooledObjects.Add(pooledObject);
			}
		}	
	}

	public GameObject GetPooledObject(int color)
	{
		// Random.Range with ints leaves out its upper bound, so this picks color or color + 1.
		// Example: with pooledAmount 20 and color 3, the scan starts at index 60 or 80 and runs to
		// 159, returning null if every copy from there on is active.
		color = Random.Range(color, color + 2);
		for(int i = color * pooledAmount; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}
		return null;
	}
}
