/*
 * Instantiates one random hurdle at this spawner's position, on Start only when Variables.start is
 * set and again each time Respawn is set. It then shifts the hurdle sideways by type and lowers it
 * by 0.5. Spawned hurdles are not parented to the spawner.
 */
using UnityEngine;

public class HurdleSpawnnerNew : MonoBehaviour {


	public GameObject[] hurdles;

	private GameObject selectedHurdle;

	public bool Respawn=false;

	int num;

	// Use this for initialization
	void Start () {

		if(Variables.start){
		HurdleSpawn ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Respawn == true) {
			Respawn = false;
			HurdleSpawn ();
		}
	}



	void HurdleSpawn(){


		selectedHurdle = (GameObject)Instantiate (hurdles [Random.Range (0, hurdles.Length)], this.transform.position, Quaternion.identity);
		if (selectedHurdle.name.Contains ("BarrierHurdle1")) {
			num = Random.Range (0, 2);
			// A num of 0 or 1 gives an x offset of 2 or 8, and the matching side is passed to
			// CoinGeneratorNew.
			selectedHurdle.transform.Translate (num*6+2, 0, 0);
			if (num == 0)
				selectedHurdle.GetComponent<CoinGeneratorNew> ().isLeft = true;
			else
				selectedHurdle.GetComponent<CoinGeneratorNew> ().isRight = true;

		}
		if (selectedHurdle.name.Contains ("BarrierHurdle2")||selectedHurdle.name.Contains ("BarrierHurdle3")||selectedHurdle.name.Contains ("BarrierHurdle4")) {
			// Random.Range(0, 0) returns 0, so these hurdles always shift by 2 and neither side
			// flag is set.
			num = Random.Range (0, 0);
			selectedHurdle.transform.Translate (num*6+2, 0, 0);
			if (num == -1) {
				selectedHurdle.GetComponent<CoinGeneratorNew> ().isLeft = true;
			}else if(num == 1){
				selectedHurdle.GetComponent<CoinGeneratorNew> ().isRight = true;
			}

		}
		if (selectedHurdle.name.Contains ("Car")) {
			// Random.Range(-1, 2) yields -1, 0 or 1, which puts the car at an x offset of -6, 0 or
			// 6.
			selectedHurdle.transform.Translate(Random.Range(-1,2)*6,0,0);
	}



		selectedHurdle.transform.Translate (0, -0.5f, 0);
	}
}
