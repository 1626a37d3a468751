/*
 * Animates a coin: it spins from the start and drifts toward the player while inside a magnetic
 * field. Once touched by the player it flies to the coin HUD, adds one coin to the run and saved
 * totals, and removes itself.
 */
using UnityEngine;

public class CoinBehaviour : MonoBehaviour
{
    int rot;
    int zRot;
    public GameObject dest, player;
    bool taken;
    bool inMagneticField;
    public GameObject flash; 
    GameObject par;
    GameObject coinBG;
    public AudioClip coinSound;

    // Start is called before the first frame update
    void Start()
    {
        do
        {
            // Integer Random.Range excludes its upper bound, so rot is -2, -1, 1 or 2 degrees per
            // frame; the loop rejects 0 so every coin turns.
            rot = Random.Range(-2,3);
        } while (rot == 0);
        dest = GameObject.Find("CoinDest");
        player = GameObject.Find("PlayerCube"); 
        coinBG = GameObject.Find("CoinHUD"); 
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rot, 0, zRot);

        if(taken)
        {
            // Unparenting stops the coin following whatever it was spawned under while it flies to
            // dest at 1 unit per frame.
            transform.parent = null; 
            transform.position = Vector3.MoveTowards(transform.position, dest.transform.position, 1.0f);
            // Arrival needs all three axes approximately equal. Until then each frame schedules
            // Dest two seconds ahead, which removes the coin even if it never arrives.
            if (Mathf.Approximately(transform.position.x, dest.transform.position.x)
                && Mathf.Approximately(transform.position.y, dest.transform.position.y)
                && Mathf.Approximately(transform.position.z, dest.transform.position.z))
            {
                coinBG.GetComponent<Animator>().Play("Coin");
                Variables.coinsTaken++;
                Variables.totalCoins++;
                PlayerPrefs.SetInt("Coins", Variables.totalCoins); 
                Destroy(gameObject);
            }
            else
                Invoke("Dest", 2.0f); 
        }

        if(inMagneticField && !taken)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 2.0f);
        }
        

    }

    void OnTriggerEnter (Collider other)
    {
        if(other.tag == "Player")
        {
            other.GetComponent<AudioSource>().clip = coinSound;
            other.GetComponent<AudioSource>().PlayOneShot(coinSound);

            // Multiplying by 100 turns the idle spin into 100 to 200 degrees per frame, plus a z
            // spin, while the coin flies.
            rot = rot * 100;
            zRot = 100; 
            taken = true;

        }


        if(other.tag == "MagneticField")
        {
            inMagneticField = true; 
        }
    }
    void Dest()
    {        
            Destroy(gameObject);      
    }


}
