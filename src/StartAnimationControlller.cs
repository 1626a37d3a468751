/*
 * Plays the intro sequence on a tap. Once the game is idle, it shows the grenades for the selected
 * character. After 0.8 s it drops the pistol and plays the fall animation and smoke, and after a
 * further 0.5 s it starts the run through the shared Variables flags. The steps are chained with
 * Invoke, each scheduling the next. StartRun deactivates this object and schedules
 * activateFollower, which reactivates it to show the avatar running beside the player before it
 * drifts back. The tap handler stays subscribed to EasyTouch while the object is enabled.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class StartAnimationControlller : MonoBehaviour {

    public GameObject avatar;
    public GameObject player;

    public GameObject playerAvatar;
    private bool playLastAnim;
    private bool moveBack;
    public GameObject[] characters;
    private bool animationStarted;
    public GameObject smoke;
    private GameObject smokeInstance;
    public GameObject pistol;
    public GameObject[] rigthGrenade;
    public GameObject[] leftGrenade;
    public GameObject lastPistol;
    public GameObject scoreText;


    #region Messages

    void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }


    /// <summary>
    /// Removing a delegate that is not in the event's list does nothing, so calling this from both
    /// OnDisable and OnDestroy is harmless.
    /// </summary>
    void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }
    #endregion


    #region Start
    void Start()
    {

        playerAvatar = characters[Variables.selectedIndex];
        animationStarted = false;
        
        if (Variables.playButton == true)
        {
            Variables.playButton = false;
            // A flag set elsewhere makes Start call the tap handler at once with an empty gesture,
            // so the intro begins without a tap; the flag is cleared first so this happens once.
            On_SimpleTap(new Gesture());
        }
    }
    #endregion


    #region Update
    void Update()
    {
        if (moveBack)
        {
            // deactivateFollower sets moveBack for 4 seconds, sliding the object back 0.1 units
            // per frame.
            transform.Translate(0, 0, -0.1f);
        }
       
        // playLastAnim is a one-shot request, cleared in the same frame, so playLast is scheduled
        // only once per request.
        if (Variables.playLastAnim == true)
        {
            Invoke("playLast", 1);
            lastPistol.SetActive(true);
            Variables.playLastAnim = false;
        }

        if (Variables.saved == true)
        {
            gameObject.SetActive(false);

        }
    }
    #endregion



    #region Methods

    void On_SimpleTap(Gesture gesture)
    {
        // animationStarted stops repeated taps from scheduling FallDown again, and Time.timeScale
        // 0 means the game is paused.
        if (Variables.menuActive == false
            && Time.timeScale != 0
            && Variables.Lost == false  
            && Variables.start == false                  
            && animationStarted == false) {
            
			scoreText.SetActive (false);
            rigthGrenade[Variables.selectedIndex].SetActive(true);
            leftGrenade[Variables.selectedIndex].SetActive(true);

             Invoke("FallDown", 0.8f);
             animationStarted = true;
        }

    }

    void FallDown()
    {
        GetComponent<AudioSource>().Play();
        rigthGrenade[Variables.selectedIndex].SetActive(false);
        leftGrenade[Variables.selectedIndex].SetActive(false);
        smokeInstance = (GameObject)Instantiate(smoke, new Vector3(transform.position.x + 1.5f, transform.position.y - 1, transform.position.z + 1), Quaternion.identity);
        pistol.transform.parent = null;
        pistol.AddComponent<Rigidbody>().AddForce(500, 500, 0);
        pistol.GetComponent<Rigidbody>().angularVelocity = new Vector3(1000,1000,0);
        avatar.GetComponent<Animator>().Play("Fall");
        Camera.main.GetComponent<AudioSource>().volume = 0.8f;
        Camera.main.GetComponent<AudioSource>().Play();
        Invoke("StartRun", 0.5f);
    }
    void StartRun() {
        Destroy(smokeInstance);
        Variables.playButton = false;
        playerAvatar.transform.Rotate(0, 180, 0);
      
        player.transform.rotation = new Quaternion(0, 0, 0, 90);
        Variables.start = true;
        Variables.Lost = false;
        GameObject.Find("Scene Manager").GetComponent<Runner_SceneManager>().speed = 35;
        gameObject.SetActive(false);
        Invoke("activateFollower", 0.5f);
    }

    void activateFollower () {
        avatar.transform.position = new Vector3(player.transform.position.x + 2, player.transform.position.y + 0.5f, player.transform.position.z - 4);
        avatar.transform.rotation = player.transform.rotation;
        Variables.startAnimationEnded = true;
        gameObject.SetActive(true);
        avatar.GetComponent<Animator>().Play("Run");
        Invoke("deactivateFollower", 4);  
    }

    void deactivateFollower () {
        moveBack = true;
        Invoke("EndMoveBack", 4);
    }

    void playLast() {

            transform.position = new Vector3(playerAvatar.transform.position.x, playerAvatar.transform.position.y, playerAvatar.transform.position.z - 2);
            avatar.GetComponent<Animator>().Play("Last");
    }

    void EndMoveBack () {
        moveBack = false;
    }

    #endregion


}
