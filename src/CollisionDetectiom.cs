/*
 * Handles the player hitting anything tagged "Hurdle". Without protection the run ends with a fall
 * animation, a push and a high-score check. With the SUV power-up the hurdle is destroyed or flung
 * away, and with a shield the shield is used up and the hurdle removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionDetectiom : MonoBehaviour
{
    public float pushThrust;
    Rigidbody rb;
    public GameObject avatar, explosion, enemy;
    public GameObject[] characters;
    public AudioClip crash;
    public Text scoreLabel; 
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // The saved selection picks the avatar whose Animator plays the fall; with no saved key
        // GetInt returns 0, the first character.
        avatar = characters[PlayerPrefs.GetInt("SelectedIndex")]; 

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Hurdle")
        {
            GetComponent<AudioSource>().clip = crash;
            GetComponent<AudioSource>().PlayOneShot(crash);

            if (Variables.shieldOn == false && Variables.suvActive == false)
            {


                if (GoogleAnalytics.instance)
                {
                    GoogleAnalytics.instance.LogScreen("" + Variables.Score);
                }
                rb.isKinematic = true;
                rb.isKinematic = false;

                // A grounded hit falls back and is pushed toward -z; an airborne hit falls forward
                // and is pushed toward +z.
                if (gameObject.GetComponent<CharacterController>().Grounded)
                {
                    avatar.GetComponent<Animator>().Play("FallBack");
                    rb.AddForce(0, 0, -pushThrust);

                }
                else
                {
                    avatar.GetComponent<Animator>().Play("FallFront");
                    rb.AddForce(0, 0, pushThrust);
                }

                // Lost is tested before it is set, so only the first fatal hit schedules
                // reLoadLevel; later hits in the same run replay the fall but schedule nothing.
                if (!Variables.Lost)
                    Invoke("reLoadLevel", 0.5f);

                Variables.Lost = true;
                Variables.start = false;
                enemy.SetActive(true);
                Variables.playLastAnim = true;
                // Only a strictly higher score is saved, truncated to int.
                if (Variables.Score > PlayerPrefs.GetInt("High"))
                {
                    scoreLabel.text = "New HighScore";
                    PlayerPrefs.SetInt("High", (int)Variables.Score);


                }
                else
                {
                    scoreLabel.text = "Score";
                }
            }
            else
            {
                // The SUV branch takes precedence when both protections are active.
                if (Variables.suvActive)
                {
                    if (other.gameObject.name.Contains("Barrier"))
                    {

                        Instantiate(explosion, transform.position, Quaternion.identity);

                        Destroy(other.gameObject);
                    }
                    else
                    {
                        Instantiate(explosion, transform.position, Quaternion.identity);
                        // Non-barrier hurdles are made dynamic, thrown with a fixed force and
                        // spin, and given a DestroyAfterTime of 2 seconds; the value is assigned
                        // before that component's Start reads it.
                        other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                        other.gameObject.GetComponent<Rigidbody>().AddForce(10000, 10000, 10000);
                        other.gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(10, 10, 10);
                        other.gameObject.AddComponent<DestroyAfterTime>().timeToLive = 2.0f;

                    }

                }

                else
                {
                    // Cancelling the pending endShield before calling it directly keeps the timed
                    // call from running again later.
                    GetComponent<CharacterController>().CancelInvoke("endShield");
                    GetComponent<CharacterController>().endShield();
                    Instantiate(explosion, transform.position, Quaternion.identity);
                    Variables.shieldOn = false;

                    Destroy(other.gameObject);
                }

            }

        }
    }

    /// <summary>
    /// Called through Invoke 0.5 s after the first fatal hit.
    /// </summary>
    void reLoadLevel ()
    {
        Variables.activateSaveBar = true;  
    }
}
