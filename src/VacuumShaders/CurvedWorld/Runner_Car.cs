/*
 * Runs one car on the road, which either drives by itself or stays parked and scrolls with the
 * world. Start picks a random speed multiplier and decides whether the car is parked; a parked car
 * may also show its front bar and coin set. Each physics step, a driving car moves ahead of the
 * scenery. It is removed through the scene manager once it falls below y -10, and it parks for
 * good when its forward cast finds a hurdle. A parked car only scrolls with the scene until
 * Variables.Lost is set.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
  [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Car")]
  public class Runner_Car : MonoBehaviour
  {
    private Rigidbody rigidBody;
    bool stationary;
    public GameObject frontBar;
    public GameObject coinSet;
    public float speed = 1;
    /// <summary>
    /// Length in world units of the forward obstacle cast in FixedUpdate.
    /// </summary>
    float rayDistance = 10;

    // Use this for initialization
    void Start ()
    {
      rigidBody = GetComponent<Rigidbody>();
      // The multiplier lies in 1–3 on top of the scene speed. The integer Random.Range excludes
      // its upper bound, so it returns 0 or 1 and about half of all cars start parked.
      speed = Random.Range(1f , 3f);
      if (Random.Range(0 , 2) == 0)
      {
        stationary = true;
      }
      else
      {
        stationary = false;
      }

      if (stationary)
      {
        try
          {
                          
            // Values 0–4 of 0–9 pass, so about half of parked cars show the bar and coins, and
            // both are always toggled together.
            if (Random.Range(0, 10) < 5)
            {
              frontBar.SetActive(true);
              coinSet.SetActive(true);
            }
            else
            {
              frontBar.SetActive(false);
              coinSet.SetActive(false);
            }
          }
        catch
        {
                  
        }
        
      }
    }

    void FixedUpdate ()
    {
      // Draws only the 1-unit-high ray in the editor view; the cast below uses the same origin and
      // length.
      Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + 1.0f , transform.position.z),-Vector3.forward * rayDistance);
      RaycastHit hit = new RaycastHit();
      RaycastHit hit1 = new RaycastHit();
      RaycastHit hit2 = new RaycastHit();
      RaycastHit hit3 = new RaycastHit();
      RaycastHit hit4 = new RaycastHit();
      RaycastHit hit5 = new RaycastHit();
      Ray forwardRay = new Ray(new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z), -Vector3.forward);
      Ray forwardRay1 = new Ray(new Vector3(transform.position.x, transform.position.y + 2.0f, transform.position.z), -Vector3.forward);
      Ray forwardRay2 = new Ray(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), -Vector3.forward);
      Ray forwardRay3 = new Ray(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), -Vector3.forward);
      Ray forwardRay4 = new Ray(new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z), -Vector3.forward);
      Ray forwardRay5 = new Ray(new Vector3(transform.position.x, transform.position.y + 3.0f, transform.position.z), -Vector3.forward);

      if (!stationary)
      {
        // Example: a scene speed of 10, own speed of 2 and a 0.02 s step move the car 0.4 times
        // moveVector, twice what the scenery moves. This branch does not check Variables.Lost.
        rigidBody.MovePosition(transform.position + Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime * speed);
        if (transform.position.y < -10)
        {
          Runner_SceneManager.get.DestroyCar(this);
        }
        // The cast goes along world -z whatever the car's rotation. Once an object tagged Hurdle
        // or Raycast is within 10 units, the car becomes stationary and takes the else branch from
        // then on.
        if (Physics.Raycast(forwardRay, out hit, rayDistance))
        {
          if (hit.collider.tag == "Hurdle" || hit.collider.tag == "Raycast")
          {
            stationary = true;
          }
        }
      }
      else
      {
        if (!Variables.Lost)
        {
          transform.Translate(Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime);
        }
      }
    }

    void OnTriggerEnter (Collider other)
    {
      if (other.tag == "Hurdle")
      {
        if (other.name.Contains("Barrier"))
        {
          stationary = true;
          // After stopping at a barrier, the car is shifted one unit along its local z axis.
          transform.Translate(0, 0, 1);
        }
      }
    }
  }
}
