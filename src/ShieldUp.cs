using Player;
using UnityEngine;

/// <summary>
/// Shield pick-up: touching a ship raises the ship's shield and removes the pick-up, and an
/// Edge-tagged contact removes it too.
/// </summary>
public class ShieldUp : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D other)
    {
        var target = other.collider.GetComponent<ShipController>();

        if (target)
        {
            target.ShieldUp();
            Destroy(gameObject);
        }

        if (other.gameObject.CompareTag("Edge"))
        {
            Destroy(gameObject);
        }
    }
}
