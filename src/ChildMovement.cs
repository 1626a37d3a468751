/*
 * Moves the object sideways in 0.8-unit steps along x when the d or a key is pressed. Each step
 * travels at most turnSpeed per frame. The key press records the starting x, and a flag keeps the
 * step running across later frames until the step is finished.
 */
using UnityEngine;

public class ChildMovement : MonoBehaviour {

	public float turnSpeed;
    private bool moveRight;
    private bool moveLeft;
    private float xpos;

	void Start () {
	}
	
	void Update () {

       if(Input.GetKeyDown("d"))
        {
            moveRight = true;
            // A step the other way still under way is dropped, so the two cannot cancel out.
            moveLeft = false;
            xpos = transform.position.x;
        }

        if (Input.GetKeyDown("a"))
        {
            moveLeft = true;
            moveRight = false;
            xpos = transform.position.x;
        }

        if(moveRight)
        {
            // The target is always 0.8 ahead of the current position, so the step is ended by
            // checking against xpos instead; e.g. from x=0 with turnSpeed 0.3 the object reaches
            // 0.3, 0.6, then 0.9, and stops there since 0.9 >= 0.8.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + 0.8f, transform.position.y, transform.position.z), turnSpeed);

            if(transform.position.x >= xpos + 0.8f)
            {
                moveRight = false;
            }
        }
        if (moveLeft)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x - 0.8f, transform.position.y, transform.position.z), turnSpeed);
            if (transform.position.x <= xpos - 0.8f)
            {
                moveLeft = false;
            }
        }
    }
}
