/*
 * Scrolls a track chunk with the scene every frame unless the game is lost. Once the game starts,
 * it switches on the start chunk's DestroyAfterTime timer.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
  [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Move Element")]
  public class Runner_Chunk : MonoBehaviour
  {
    public GameObject coinSpawner;
    void Update ()
    {
      if (!Variables.Lost)
      {
        transform.Translate(Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime);
      }
      if (Variables.start && gameObject.name.Contains("StartChunk"))
      {
        GetComponent<DestroyAfterTime>().enabled = true;
      }
    }

    void FixedUpdate ()
    {
      // Chunks past z -200 are handed to the scene manager for removal.
      if (transform.position.z < -200)
      {
        Runner_SceneManager.get.DestroyChunk(this);
      }
    }
  }
}
