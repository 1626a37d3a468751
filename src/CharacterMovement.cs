using UnityEngine;

/// <summary>
/// Moves the object across three lanes 8 units apart on x. The D key moves it right and the A key
/// moves it left.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
    private string currentPosition;
    private bool moveRight, moveLeft;
    private Vector3 movePosition;
    private float speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        currentPosition = "Centre";
    }

    // Update is called once per frame
    void Update()
    {
        // The target is fixed when the key is pressed. From x=0, D sets the target to x=8, which
        // is reached after 16 frames at 0.5 units per frame. A key pressed during a move is
        // ignored, so each move starts from a lane.
        if(Input.GetKeyDown("d") && currentPosition != "Right" && !moveRight && !moveLeft)
        {
            moveRight = true;
            movePosition = transform.position;
            movePosition.x += 8.0f;
        }

        if (Input.GetKeyDown("a") && currentPosition != "Left" && !moveRight && !moveLeft)
        {
            moveLeft = true;
            movePosition = transform.position;
            movePosition.x -= 8.0f;
        }

        if(moveRight)
        {
            transform.position = Vector3.MoveTowards(transform.position, movePosition, speed);
            if(transform.position.x >= movePosition.x)
            {
                moveRight = false;
                // The lane name changes only on arrival, so the old lane still decides which keys
                // are allowed during a move.
                if(currentPosition == "Centre")
                    currentPosition = "Right";
                else if (currentPosition == "Left")
                    currentPosition = "Centre";

            }
        }

        if (moveLeft)
        {
            transform.position = Vector3.MoveTowards(transform.position, movePosition, speed);
            if (transform.position.x <= movePosition.x)
            {
                moveLeft = false;
                if (currentPosition == "Centre")
                    currentPosition = "Left";
                else if(currentPosition == "Right")
                    currentPosition = "Centre";

            }
        }


    }
}
