/*
 * Reuses a fixed set of platforms as the parent object moves. Touching a Spawn marker moves a
 * randomly chosen platform there, activates it and makes its hurdle spawners rebuild. Touching a
 * Path object hands that platform to the parent's PathFollowScrpt so it builds fresh waypoints.
 */
using UnityEngine;

public class PlatformPooling : MonoBehaviour {

    public GameObject[] platforms;

    int num;

	GameObject spawnPoint;

	GameObject next;

	public Collider platformGenerator;

	int prevPlatform=2;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Spawn")
        {
            // Draws again until the index differs from the last one, so a platform never follows
            // itself; the loop needs at least two platforms to end.
            do
            {
                num = Random.Range(0, platforms.Length);
                next = platforms[num];
            } while (num == prevPlatform);
            // Platform 2 is placed 100 ahead in z and 0.5 to the left of the marker; the others
            // sit on the marker.
            if (num == 2)
            {
                next.transform.position = new Vector3(other.transform.position.x - 0.5f, other.transform.position.y, other.transform.position.z + 100f);
            }
            else
            {
                next.transform.position = other.transform.position;
            }
            next.SetActive(true);
            prevPlatform = num;
            foreach (HurdleSpawner i in platforms[num].GetComponentsInChildren<HurdleSpawner>())
            {
                i.regenerate = true;
            }
        }
        if(other.tag == "Path")
        {

            this.transform.parent.GetComponent<PathFollowScrpt>().platform = next;
            this.transform.parent.GetComponent<PathFollowScrpt>().regeneratePoints = true;
        }
        
    }


}
