using UnityEngine;

/// <summary>
/// A collected gem spins and flies to the GemDest object, then destroys itself.
/// </summary>
public class GemBehaviour : MonoBehaviour {

	float rot;

	private GameObject gemDest;

	private bool taken=false;
	public AudioClip powerUpSound;
	// Use this for initialization
	void Start () {

		// Needs an object named GemDest in the scene.
		gemDest = GameObject.Find ("GemDest");
	
	}
	
	// Update is called once per frame
	void Update () {
	
		this.transform.Rotate (0, 0, rot);
		if (taken) {
			// Detached like a taken coin, so the moving track no longer carries it away from GemDest.
			this.transform.parent = null;
			// Moves 0.5 units per frame, so the flight speed depends on frame rate.
			this.transform.position = Vector3.MoveTowards(this.transform.position,gemDest.transform.position,0.5f);


			if(Mathf.Approximately(this.transform.position.x,gemDest.transform.position.x)){
				if(Mathf.Approximately(this.transform.position.y,gemDest.transform.position.y)){
					if(Mathf.Approximately(this.transform.position.z,gemDest.transform.position.z)){
						Destroy (gameObject);
					}
				}
			}
		}
	}
	void OnTriggerEnter(Collider other){
		// Rotation starts only when the player touches the gem, since rot is zero before that.
		if (other.tag == "Player") {
				other.GetComponent<AudioSource> ().clip=powerUpSound;
				other.GetComponent<AudioSource> ().PlayOneShot (powerUpSound);
				rot = 100;
				taken = true;

			// The gem is counted and saved at pickup, not on arrival at the counter.
			Variables.gems+=1;

				PlayerPrefs.SetInt("Gems",Variables.gems);



		}
	}


}
