/*
 * Gives an obstacle a 50% chance (values 0-4 out of 0-9) of spawning a coin set nearby. The prefab
 * and offset depend on which words its name contains. The checks are independent, so a name with
 * several of the words spawns several sets.
 */
using UnityEngine;

public class CoinGenerator : MonoBehaviour
{
    public GameObject coinSetStraight, coinSetInclined;
    public bool isRight, isLeft; 
    Vector3 coinPosition;
    // Start is called before the first frame update
    void Start()
    {
        if(Random.Range (0,10) < 5)
        {

            if (gameObject.name.Contains("Slide"))
            {
                // The x offset is -1, 0 or 1 times 4.5, minus 2, giving -6.5, -2 or 2.5.
                coinPosition = new Vector3(transform.position.x + (Random.Range(-1, 2) * 4.5f - 2), transform.position.y - 1, transform.position.z + 1);

                Instantiate(coinSetStraight, coinPosition, transform.rotation);
            }

            if (gameObject.name.Contains("Car"))
            {
                // isLeft puts coins 3 or 6 units right and isRight puts them 3 or 6 left, while
                // neither flag picks ±3 at even odds; all are raised 2.5.
                if (isLeft)
                    coinPosition = new Vector3(transform.position.x + Random.Range(1, 3) * 3, transform.position.y, transform.position.z);
                else if (isRight)
                    coinPosition = new Vector3(transform.position.x + Random.Range(1, 3) * -3, transform.position.y, transform.position.z);
                else if (Random.Range(0, 2) == 0)
                    coinPosition = new Vector3(transform.position.x + 3, transform.position.y, transform.position.z);
                else
                    coinPosition = new Vector3(transform.position.x - 3, transform.position.y, transform.position.z);


                coinPosition.y += 2.5f;
                Instantiate(coinSetStraight, coinPosition, transform.rotation);
            }

            if (gameObject.name.Contains("Wall"))
            {
                // Inclined set 20 units back in z, with x shifted by -5, 0 or 5.
                coinPosition = new Vector3(transform.position.x + (Random.Range(-1, 2) * 5), transform.position.y + 1, transform.position.z - 20);

                Instantiate(coinSetInclined, coinPosition, transform.rotation);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
