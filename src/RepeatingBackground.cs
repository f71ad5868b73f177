/*
 * Background tile that jumps up by twice groundVerticalLength once it scrolls below
 * -groundVerticalLength, so two stacked tiles cycle: with a length of 10, a tile at y -10.2 moves
 * to 9.8.
 */
using UnityEngine;

public class RepeatingBackground : MonoBehaviour
{
    public float groundVerticalLength;
    public float depth;
    
    void Update()
    {
        if (transform.position.y < -groundVerticalLength)
        {
            RepositionBackground();
        }
    }

    void RepositionBackground()
    {
        Vector2 groundOffset = new Vector2(0, groundVerticalLength * 2);
        // The jump also resets z to depth.
        transform.position = new Vector3(transform.position.x + groundOffset.x, transform.position.y + groundOffset.y, depth);
    }
}
