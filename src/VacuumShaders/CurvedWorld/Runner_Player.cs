/*
 * Moves the player between three lanes in response to arrow/A/D keys and EasyTouch swipe ends.
 * Start raises gravity for the run, and OnDisable restores it. Input only sets a target position,
 * and Update eases the player toward it. On collision, the player knocks the other body away and
 * slows any car it hits.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
  [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Player")]
  public class Runner_Player : MonoBehaviour
  {
    public static Runner_Player get;

    public GameObject[] characters;

    Vector3 newPos;
    /// <summary>
    /// Lanes map to x -9 (Left), -3.5 (Center) and 2 (Right). Each input moves one lane, and input
    /// toward an outer lane that is already held does nothing.
    /// </summary>
    public enum SIDE
    {
      Left,
      Right,
      Center
    };
    SIDE side;
    Animation animationComp;
    public AnimationClip moveLeft;
    public AnimationClip moveRight;
    public GameObject avatar;
    private Animator anim;

    void OnEnable()
    {
      EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }
    void OnDestroy()
    {
      UnsubscribeEvent();
    }

    /// <summary>
    /// Called from both OnDisable and OnDestroy; removing an already removed handler leaves the
    /// event unchanged.
    /// </summary>
    void UnsubscribeEvent()
    {
      EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    void Awake()
    {
      get = this;
    }
    void Start ()
    {
      side = SIDE.Center;
      transform.position = new Vector3(-3.5f, 0f, 0.0f);
      newPos = transform.position;
      animationComp = GetComponent<Animation>();
      Physics.gravity = new Vector3(0 , -50f , 0);
      // GetInt returns 0 when no index is saved, and the stored index must lie within characters.
      avatar = characters[PlayerPrefs.GetInt("SelectedIndex")];
      anim = avatar.GetComponent<Animator>();
    }

    void OnDisable()
    {
      Physics.gravity = new Vector3(0, -9.8f, 0);
      UnsubscribeEvent();    
    }

    void Update ()
    {
      if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
      {
        if (!Variables.Lost)
        {
          if (side == SIDE.Right)
          {
            newPos = new Vector3(-3.5f, 0f, 0.0f);
            side = SIDE.Center;
            // The lane still changes when airborne or sliding; only the animation is skipped.
            if (Variables.grounded && !Variables.sliding)
            {
              anim.Play("Left");
            }
          }
          else if (side == SIDE.Center)
          {
            newPos = new Vector3(-9f, 0.0f, 0);
            side = SIDE.Left;
            if (Variables.grounded && !Variables.sliding)
            {
              anim.Play("Left");
            }
          }
        }
      }
      else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
      {
        if (!Variables.Lost)
        {
          if (side == SIDE.Center)
          {
            newPos = new Vector3(2, 0.0f, 0.0f);
            side = SIDE.Right;
            if (Variables.grounded && !Variables.sliding)
            {
              anim.Play("Right");
            }
          }
          else if (side == SIDE.Left)
          {
            newPos = new Vector3(-3.5f, 0.0f, 0f);
            side = SIDE.Center;
            if (Variables.grounded && !Variables.sliding)
            {
              anim.Play("Right");
            }
          }
        }
      }
      // Each frame closes deltaTime*5 of the remaining gap, about 8% at 60 fps, so a 5.5-unit
      // Center-to-Right move covers about 0.46 units on the first frame. newPos also targets y and
      // z of 0.
      transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * 5);
    }


    void OnCollisionEnter(Collision collision)
    {
      // The impulse has a strength of 100–149 (the integer upper bound is excluded) along forward
      // plus up, tilted at random.
      Vector3 dir = (Vector3.forward + Vector3.up + Random.insideUnitSphere).normalized;
      dir = dir * Random.Range(100, 150);
      if (collision.rigidbody != null)
      {
        collision.rigidbody.AddForce(dir , ForceMode.Impulse);
      }
      Runner_Car car = collision.gameObject.GetComponent<Runner_Car>();
      if (car != null)
      {
        // A car that is hit drops to the base multiplier of 1.
        car.speed = 1;
      }

    }

    void On_SwipeEnd(Gesture gesture)
    {
      // Unlike the keyboard, swipes count only after the game has started and its start animation
      // has ended.
      if (!Variables.Lost && Variables.start && Variables.startAnimationEnded)
      {
        if (gesture.swipe.ToString().Contains("Left"))
        {
          if (side == SIDE.Right)
          {
            newPos = new Vector3(-3.5f, 0f, 0.0f);
            side = SIDE.Center;
            if (Variables.grounded && !Variables.sliding && !Variables.Lost)
            {
              anim.Play("Left");
            }
          }
          else if (side == SIDE.Center)
          {
            newPos = new Vector3(-9f, 0.0f, 0);
            side = SIDE.Left;
            if (Variables.grounded && !Variables.sliding && !Variables.Lost)
            {
              anim.Play("Left");
            }
          }
        }
        if (gesture.swipe.ToString().Contains("Right"))
        {
          if (side == SIDE.Center)
          {
            newPos = new Vector3(2, 0.0f, 0.0f);
            side = SIDE.Right;
            if (Variables.grounded && !Variables.sliding)
            {
              anim.Play("Right");
            }
          }
          else if (side == SIDE.Left)
          {
            newPos = new Vector3(-3.5f, 0.0f, 0f);
            side = SIDE.Center;
            if (Variables.grounded && !Variables.sliding)
            {
              anim.Play("Right");
            }
          }
        }
      }

    }
  }
}
