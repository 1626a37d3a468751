/*
 * Once Variables.start is set, moves the camera toward a spot 6 units above and 10 behind the
 * player, at most 0.35 units per frame. While Variables.startCamera is true, the camera aims 2
 * units above the player. Two seconds after start, endStartCamera ends that phase and fixes the
 * rotation. When Variables.Lost is set, the camera looks straight at the player.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public GameObject player;
    bool invoked;
    
	// Use this for initialization
	void Start () {

        invoked = false;
	    
	}
	
	// Update is called once per frame
	void Update () {

        if (Variables.start)
        {

            // The invoked flag makes sure endStartCamera is scheduled only once per run.
            if (!invoked)
            {
                Invoke("endStartCamera", 2.0f);
                invoked = true;
            }

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.transform.position.x, player.transform.position.y + 6, player.transform.position.z - 10), 0.35f);

            if (Variables.startCamera)
            {
                transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y + 2, player.transform.position.z));
            }
        }

        else
        {
            if (Variables.startCamera)
            {
                transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y + 2, player.transform.position.z));
            }
        }

        if (Variables.Lost)
        {
            transform.LookAt(player.transform);
        }

	}

    void endStartCamera()
    {
        Variables.startCamera = false;
        Variables.startAnimationEnded = true;
        Camera.main.transform.rotation = new Quaternion(0.2f, 0, 0, 1);
    }
}
