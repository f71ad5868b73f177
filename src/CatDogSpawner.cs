/*
 * Drifts sideways at a random speed and, every spawnRate seconds, spawns a random enemy at its own
 * position, or now and then a hard enemy at _origin.
 */
using Enemies;
using UnityEngine;

public class CatDogSpawner : MonoBehaviour
{
    [Header("Spawner properties")]
    public int playerSpawner = 1;
    public float spawnRate = 0.5f;

    [Header("Enemies")]
    public Enemy[] enemiesToSpawn;
    public Enemy[] hardEnemiesToSpawn;
    public Vector2 _origin;
    
    void Start()
    {
        // The float Random.Range gives any horizontal speed from -5 up to 5, so a value near zero
        // leaves the spawner almost still.
        GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-5f, 5f), 0);
        InvokeRepeating("Spawn", spawnRate, spawnRate);
    }

    void Spawn()
    {
        // Random.Range(0, 6) yields 0 to 5, so a hard enemy appears only on a roll of 5, one spawn
        // in six.
        if (hardEnemiesToSpawn.Length >= 1 && Random.Range(0, 6) >= 5) {
            Instantiate(hardEnemiesToSpawn[Random.Range(0,hardEnemiesToSpawn.Length)], _origin, transform.rotation);
        } else {
            Instantiate(enemiesToSpawn[Random.Range(0,enemiesToSpawn.Length)], transform.position, transform.rotation);
        }
    }
}
