/*
 * Each time the object is enabled, it spawns a copy of coinSet as its child at the spawn location,
 * shifted on x by -5.5, 0 or 5.5, and destroys that copy when it is disabled.
 */
using UnityEngine;

public class QuadCoinSpawn : MonoBehaviour {

	public GameObject coinSpawnLocation;
	public GameObject coinSet;
	private GameObject spawnedObject;
	
	void Start () {
	
	}

	void Update () {
	}

	void OnEnable () {
		spawnedObject = (GameObject)Instantiate (coinSet, new Vector3 (coinSpawnLocation.transform.position.x + Random.Range (-1, 2) * 5.5f, coinSpawnLocation.transform.position.y, coinSpawnLocation.transform.position.z), Quaternion.identity);
		spawnedObject.transform.parent = gameObject.transform;
	}

	void OnDisable () {
		try{
			Destroy (spawnedObject);
		}
		catch{
		}
	}
}
