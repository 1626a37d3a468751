/*
 * Scrolls a hurdle with the scene unless the game is lost, and removes it when a carSUV-tagged
 * collider enters its trigger.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
  public class Runner_Hurdle : MonoBehaviour
  {
    private Rigidbody rigidBody;
    public float speed = 1;

    // Use this for initialization
    void Start ()
    {
      rigidBody = GetComponent<Rigidbody>();
    }

    void FixedUpdate ()
    {
      if (!Variables.Lost)
      {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the hurdle keeps pace with
        // the per-frame chunk scroll.
        transform.Translate(Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime);
      }
    }

    void OnTriggerEnter(Collider other)
    {
      if (other.gameObject.tag == "carSUV")
      {
        // Only hurdles whose own name contains Barrier, Car_2 or Car_6 are destroyed; the rest
        // stay.
        if (gameObject.name.Contains("Barrier") || gameObject.name.Contains("Car_2") || gameObject.name.Contains("Car_6"))
        {
          Destroy(gameObject);
        }
      }
    }
  }
}
