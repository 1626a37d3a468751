/*
 * Moves an object forward in its own space by speed units every physics step. Its heading follows
 * the lane path pieces it last passed through, which OnTriggerEnter records by tag.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    Rigidbody rb;
    public float speed;
    string currentPosition;
    public GameObject rightPath, leftPath, centerPath;
    Vector3 xPos; 
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        currentPosition = "center";
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.forward * speed); 

        if (currentPosition == "center")
        {
            // Turns 0.2 degrees about y each step while the heading differs from the centre
            // path's; Unity's quaternion comparison is approximate.
            if (transform.rotation != centerPath.transform.rotation)
            {
                transform.Rotate(0, 0.2f, 0);
            }

        }

        if (currentPosition == "right")
        {
            transform.rotation = rightPath.transform.rotation * new Quaternion(-1,-1,-1,-90) ; 

        }

        if (currentPosition == "left")
        {
            // Keeps y and z and snaps x to the left path's.
            xPos = transform.position;
            xPos.x = leftPath.transform.position.x; 

            transform.position = xPos;
            transform.rotation = leftPath.transform.rotation * new Quaternion(-1, -1, -1, -90);
            
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Right")
        {
            rightPath = other.gameObject;

        }

        if (other.tag == "Left")
        {
            leftPath = other.gameObject;

        }

        if (other.tag == "Center")
        {
            centerPath = other.gameObject;

        }
    }


}
