/*
 * Places at most one random hurdle at this spawner, on Start and whenever another script sets
 * regenerate, which Update clears before it rebuilds. Each rebuild first destroys the
 * Hurdle-tagged objects parented here, so only the newest hurdle stays under the spawner.
 */
using UnityEngine;

public class HurdleSpawner : MonoBehaviour {

	public GameObject[ ] hurdles;

	int num;

	int n;

	public bool regenerate;

	public int hurdleProbabilty=15;

	bool Regenerate;

	GameObject current;
	GameObject[ ] hur;

	// Use this for initialization
	void Start () {
		GenerateHurdles ();
			
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (regenerate) {
			regenerate = false;
			GenerateHurdles ();
		}
	
	}



	void GenerateHurdles(){
		
		Debug.Log ("In regerate");
		hur = GameObject.FindGameObjectsWithTag ("Hurdle");
		foreach (GameObject i in hur) {
			if(i.transform.parent==this.gameObject.transform)
				Destroy (i);
		}
		// Integer Random.Range excludes its maximum, so with the default of 15 this always passes
		// and with 30 about half the time; nothing spawns once Variables.Lost is set.
		if (Random.Range (0, hurdleProbabilty) < 15&&!Variables.Lost) {

			num = Random.Range (0, hurdles.Length);
			current = (GameObject)Instantiate (hurdles[num], this.transform.position,this.transform.rotation);


			if (num == 1) {
				current.transform.Translate (0, 4, 0);
			}

			if (num == 0) {
				current.transform.Translate (0, 1, 0);
				// Prefab 0 picks a lane: n of 0 stays centred, 1 moves 5 left and 2 moves 5 right,
				// and its CoinGenerator is told the side.
				n = Random.Range (0, 3);
				if (n == 1) {
					current.transform.Translate (-5, 0, 0);

					current.GetComponent<CoinGenerator>().isLeft=true;

				}
				if (n == 2) {
					current.transform.Translate (5, 0, 0);
					current.GetComponent<CoinGenerator>().isRight=true;
				}
			}

				current.transform.parent = this.gameObject.transform;
		}
	}



}
