/*
 * Decorates a barrier hurdle when it starts. With chance 7 in 30 it adds a random power-up, then
 * picks one coin-set placement from a fixed table chosen by the hurdle type in its name and its
 * isLeft/isRight flags. Straight sets use z + 25 and height +3, inclined sets z - 15 and height +1
 * or +2. Both spawned objects are parented to the hurdle, so they move with it and are destroyed
 * with it.
 */
using UnityEngine;

public class CoinGeneratorNew : MonoBehaviour
{
    public GameObject coinSetStraight, coinSetInclined;
    /// <summary>
    /// One power-up prefab is chosen uniformly when the 7-in-30 roll succeeds, so the array must
    /// not be empty then.
    /// </summary>
    public GameObject[] powerUps;
    /// <summary>
    /// Prefab picked by the placement switch; it and coinPosition only hold a placement after one
    /// of the cases below has run.
    /// </summary>
    GameObject coinSetType;
    public bool isRight, isLeft;
    bool up = false;
    Vector3 coinPosition;
    int num;
    // Start is called before the first frame update
    void Start()
    {
        // Random.Range(0,30) gives 0-29, and values 0-6 pass, a 7/30 (about 23%) chance.
        if(Random.Range(0,30) < 7)
        {
            // Placed 2 left, 4 up and 20 back from the hurdle with identity rotation, independent
            // of the coin placement below.
            GameObject powerUp = Instantiate(powerUps[Random.Range(0, powerUps.Length)], new Vector3(transform.position.x - 2, transform.position.y + 4, transform.position.z - 20), Quaternion.identity) as GameObject;
            powerUp.transform.parent = gameObject.transform; 
        }

        // The name tests form an else-if chain checked in this order, so only the first matching
        // hurdle type is used.
        if (gameObject.name.Contains("BarrierHurdle1"))
        {
            // Left-flagged type 1 has five options: straight sets at x offsets -3.8, -9.5 and
            // +1.5, and inclined sets at -1.5 and -7.5 with height +2.
            if (isLeft)
            {
                // Integer Random.Range excludes its maximum, so cases 0-4 are all reachable and
                // equally likely.
                num = Random.Range(0, 5); 
                switch(num)
                {
                    case 0:
                        coinPosition = new Vector3(transform.position.x - 3.8f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;  
                        break;
                    case 1:
                        coinPosition = new Vector3(transform.position.x - 9.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x + 1.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 3:
                        coinPosition = new Vector3(transform.position.x - 1.5f, transform.position.y + 2, transform.position.z - 15);
                        coinSetType = coinSetInclined;
                        break;
                    case 4:
                        coinPosition = new Vector3(transform.position.x - 7.5f, transform.position.y + 2, transform.position.z - 15);
                        coinSetType = coinSetInclined;
                        break;
                }

            }
            else if(isRight)
            {
                // Right-flagged type 1 has straight sets at -4.5, -10.5 and -15.5 and inclined
                // sets at -2.5 and -7.5 with height +1; every option lies left of the hurdle's x.
                num = Random.Range(0, 5);
                switch (num)
                {
                    case 0:
                        coinPosition = new Vector3(transform.position.x - 4.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 1:

                        coinPosition = new Vector3(transform.position.x - 10.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x - 15.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 3:
                        coinPosition = new Vector3(transform.position.x - 2.5f, transform.position.y + 1, transform.position.z - 15);
                        coinSetType = coinSetInclined;
                        break;
                    case 4:
                        coinPosition = new Vector3(transform.position.x - 7.5f, transform.position.y + 1, transform.position.z - 15);
                        coinSetType = coinSetInclined;
                        break;
                }
            }
        }

        else if(gameObject.name.Contains("BarrierHurdle2"))
        {
            // Type 2 has four options in each branch, and only case 1 is inclined. With the left
            // flag, straight sets sit at -4, +2 and +7.5 and the inclined one at -2.
            if (isLeft)
            {
                num = Random.Range(0, 4);
                switch (num)
                {
                    case 0:
                        coinPosition = new Vector3(transform.position.x - 4, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 1:
                        coinPosition = new Vector3(transform.position.x - 2, transform.position.y + 1, transform.position.z - 15);
                        coinSetType = coinSetInclined;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x + 2, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 3:
                        coinPosition = new Vector3(transform.position.x + 7.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                }

            }
            else if (isRight)
            {
                // Right flag: straight at -4.2, -10 and -15.5, inclined at -2.2.
                num = Random.Range(0, 4);
                switch (num)
                {
                    case 0:
                        coinPosition = new Vector3(transform.position.x - 4.2f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 1:
                        coinPosition = new Vector3(transform.position.x - 2.2f, transform.position.y + 1, transform.position.z - 15);
                        coinSetType = coinSetInclined;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x - 10f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 3:
                        coinPosition = new Vector3(transform.position.x - 15.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                }
            }
            else
            {
                // Neither flag: straight at -3.8, -9.5 and +1.5, inclined at -2.5.
                num = Random.Range(0, 4);
                switch (num)
                {
                    case 0:
                        coinPosition = new Vector3(transform.position.x - 3.8f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 1:
                        coinPosition = new Vector3(transform.position.x - 2.5f, transform.position.y + 1, transform.position.z - 15);
                        coinSetType = coinSetInclined;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x - 9.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 3:
                        coinPosition = new Vector3(transform.position.x + 1.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                }

            }
        }

        else if (gameObject.name.Contains("BarrierHurdle3") || 
            gameObject.name.Contains("BarrierHurdle4") )
        {
            // Types 3 and 4 share three options, and only case 0 differs: an inclined set for type
            // 3, a straight set for type 4. With the left flag, cases 1 and 2 are straight sets at
            // +2 and +7.5.
            if (isLeft)
            {
                num = Random.Range(0, 3);
                switch (num)
                {
                    case 0:
                        // Type 3 is tested by name again because both types reach this switch.
                        if(gameObject.name.Contains("BarrierHurdle3"))
                        {
                            coinPosition = new Vector3(transform.position.x - 1.5f, transform.position.y + 1, transform.position.z - 15);
                            coinSetType = coinSetInclined;
                        }
                        else
                        {
                            coinPosition = new Vector3(transform.position.x - 4, transform.position.y + 3, transform.position.z + 25);
                            coinSetType = coinSetStraight;
                        }
                        break;
                    case 1:

                        coinPosition = new Vector3(transform.position.x + 2, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x + 7.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
  
                }

            }
            else if (isRight)
            {
                // Right flag: case 0 at -2.2 (inclined, type 3) or -4.5 (straight, type 4); cases
                // 1 and 2 are straight at -10 and -16.
                num = Random.Range(0, 3);
                switch (num)
                {
                    case 0:
                        if (gameObject.name.Contains("BarrierHurdle3"))
                        {
                            coinPosition = new Vector3(transform.position.x - 2.2f, transform.position.y + 1, transform.position.z - 15);
                            coinSetType = coinSetInclined;
                        }
                        else
                        {
                            coinPosition = new Vector3(transform.position.x - 4.5f, transform.position.y + 3, transform.position.z + 25);
                            coinSetType = coinSetStraight;
                        }
                        break;
                    case 1:

                        coinPosition = new Vector3(transform.position.x - 10f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x - 16f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                }
            }
            else
            {
                // Neither flag: case 0 at -1.6 (type 3) or -3.8 (type 4); cases 1 and 2 are
                // straight at -9.5 and +1.5.
                num = Random.Range(0, 3);
                switch (num)
                {
                    case 0:
                        if (gameObject.name.Contains("BarrierHurdle3"))
                        {
                            coinPosition = new Vector3(transform.position.x - 1.6f, transform.position.y + 1, transform.position.z - 15);
                            coinSetType = coinSetInclined;
                        }
                        else
                        {
                            coinPosition = new Vector3(transform.position.x - 3.8f, transform.position.y + 3, transform.position.z + 25);
                            coinSetType = coinSetStraight;
                        }
                        break;
                    case 1:

                        coinPosition = new Vector3(transform.position.x - 9.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                    case 2:
                        coinPosition = new Vector3(transform.position.x + 1.5f, transform.position.y + 3, transform.position.z + 25);
                        coinSetType = coinSetStraight;
                        break;
                }

            }
        }

        // Spawns the chosen set with identity rotation, ignoring the hurdle's rotation, and
        // parents it to the hurdle. Example: a type 2 hurdle at (10, 0, 100) with isRight and case
        // 2 puts a straight set at (0, 3, 125).
        GameObject coinSet = Instantiate(coinSetType, coinPosition, Quaternion.identity) as GameObject;
        coinSet.transform.parent = gameObject.transform; 

    }

    // Update is called once per frame
    void Update()
    {

    }
}
