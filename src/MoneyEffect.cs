using UnityEngine;

//This script controls individual money effects displayed when getting/losing money.

public class MoneyEffect : MonoBehaviour
{
    /// <summary>
    /// Alpha is lowered every frame, and the object is destroyed once it falls below 0.05.
    /// </summary>
    private CanvasGroup textCanvas; //Used for vanishing the text.

    public float moveSpeed = 3.0f; //How fast the effect moves.
    public float vanishSpeed = 1.0f; //How fast the text vanishes.
    public float deceleration = 0.1f; //How fast the effect slows down.
    public Direction direction; //The direction to move towards.

    private void Start()
    {
        textCanvas = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// With the defaults (alpha 1, vanishSpeed 1) the text fades out in about 0.95 seconds. A speed
    /// of 3 with a deceleration of 0.1 barely slows down within that time.
    /// </summary>
    private void Update()
    {
        //Make the text vanish.
        textCanvas.alpha -= vanishSpeed * Time.deltaTime;

        //Slow down if needed.
        if(moveSpeed > 0)
        {
            moveSpeed -= deceleration * Time.deltaTime;
        }   
        else
        {
            // Clamps the speed so it never goes negative and reverses the direction of movement.
            moveSpeed = 0;
        }

        //Set the move direction.
        if (direction == Direction.Up)
        {
            transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
        }
        else if (direction == Direction.Down)
        {
            transform.Translate(Vector3.down * moveSpeed * Time.deltaTime);
        }

        //Destroy the object when the text is not visible.
        if (textCanvas.alpha < 0.05)
        {
            Destroy(gameObject);
        }
    }

    public void SetDirection(Direction dir)
    {
        //Set the move direction of the effect.
        direction = dir;
    }

    public enum Direction
    {
        Up,
        Down
    }
}
