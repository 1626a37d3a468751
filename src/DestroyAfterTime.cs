using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    /// <summary>
    /// The default lifetime is 15 seconds. It is read in Start, so it can be changed right after
    /// AddComponent.
    /// </summary>
    public float timeToLive = 15;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Dest", timeToLive);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Dest()
    {
        Destroy(gameObject);
    }
}
