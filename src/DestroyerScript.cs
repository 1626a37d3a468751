using UnityEngine;

public class DestroyerScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // Removes everything entering this trigger except objects tagged Platform.
        if(other.tag != "Platform")
        Destroy(other.gameObject);
    }
}
