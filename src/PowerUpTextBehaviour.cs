/*
 * Moves the object toward the scene object named GemDest at up to 0.5 units per frame, and
 * destroys it once all three coordinates match the target's.
 */
using UnityEngine;

public class PowerUpTextBehaviour : MonoBehaviour {
	public GameObject gemDest;
	public bool Taken;


	void Start () {

        gemDest = GameObject.Find ("GemDest");
		// Taken is public, but Start sets it to true, so the movement begins on the first frame
		// unless other code clears it.
		Taken = true;	
	}

	void Update () {
		if (Taken) {
			transform.position = Vector3.MoveTowards (transform.position, gemDest.transform.position, 0.5f);
            if (Mathf.Approximately(transform.position.x, gemDest.transform.position.x))
            {
                if(Mathf.Approximately(transform.position.y, gemDest.transform.position.y))
                {
                        if(Mathf.Approximately(transform.position.z, gemDest.transform.position.z))
                            {
                                Destroy(gameObject);
                        }
                }
            
            }
		}

	
	}

    private void OnEnable()
    {
    }

   
}
