using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
  [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Scene Manager")]
  public class Runner_SceneManager : MonoBehaviour
  {
    public static Runner_SceneManager get;

    // The road travels toward -z, so what passes the player ends up behind it.
    public static Vector3 moveVector = new Vector3(0, 0, -1);

    // 0 in the menu; the run sets it, and power-ups scale it.
    public float speed;

    public GameObject[] chunks;
    public float chunkSize = 100;
    // Chunks laid end to end on the road, the start chunk included.
    public int chunkCount = 4;

    void Awake ()
    {
      get = this;
    }

    // The chunk behind the player leaves, and a new chunk continues the road ahead of the farthest
    // one. Its hurdle spawners place hurdles when it starts during a run.
    public void DestroyChunk (Runner_Chunk chunk)
    {
      Vector3 ahead = chunk.transform.position - moveVector * chunkSize * chunkCount;
      Destroy(chunk.gameObject);
      Instantiate(chunks[Random.Range(0, chunks.Length)], ahead, Quaternion.identity);
    }

    public void DestroyCar (Runner_Car car)
    {
      Destroy(car.gameObject);
    }
  }
}
