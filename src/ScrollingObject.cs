/*
 * Gives the object a constant downward velocity of scrollSpeed once at start, and nothing here
 * changes it afterwards.
 */
using UnityEngine;

public class ScrollingObject : MonoBehaviour
{
    public float scrollSpeed;
    Rigidbody2D _rigidbody;

    void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();

        _rigidbody.velocity = new Vector2(0, -scrollSpeed);
    }

    void Update()
    {
    }
}
