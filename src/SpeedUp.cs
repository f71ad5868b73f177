using UnityEngine;
using Player;

public class SpeedUp : MonoBehaviour

{
    [SerializeField]
    float _SpeedUp;

    void OnCollisionEnter2D(Collision2D other)
    {
        var target = other.collider.GetComponent<ShipController>();

        // Touching a ship raises its speed and removes this pick-up; touching an edge removes it
        // as well.
        if (target)
        {
            target.speed += _SpeedUp;
            Destroy(gameObject);
        }
        if (other.gameObject.CompareTag("Edge"))
        {
            Destroy(gameObject);
        }
    }
}
