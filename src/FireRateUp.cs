using UnityEngine;

/// <summary>
/// Fire-rate pick-up: touching a ship gives it the timed double shot and removes the pick-up, and
/// an Edge-tagged contact removes it too.
/// </summary>
public class FireRateUp : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D other)
    {
        var target = other.collider.GetComponent<Player.ShipController>();

        if (target)
        {
            target.FireRateUp();
            Destroy(gameObject);
        }
        
        if (other.gameObject.CompareTag("Edge"))
        {
            Destroy(gameObject);
        }
    }
}
