/*
 * Life pick-up: touching a ship adds one life and removes the pick-up, and touching an object
 * tagged Edge also removes it.
 */
using Player;
using UnityEngine;

public class AddLifeUp : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D other)
    {
        var target = other.collider.GetComponent<ShipController>();

        if (target)
        {
            Destroy(gameObject);
            target.AddLive();
        }

        if (other.gameObject.CompareTag("Edge"))
        {
            Destroy(gameObject);
        }
    }
}
