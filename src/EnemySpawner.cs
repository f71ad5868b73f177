/*
 * Moves sideways at 3 or 4 units per second in a random direction, restores that speed whenever
 * its horizontal speed drops below 2, and spawns a random enemy at its position every spawnRate
 * seconds.
 */
using Enemies;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [Header("Spawner properties")]
    
    public int playerSpawner = 1;
    public float spawnRate = 0.5f;

    [Header("Enemies")]
    public Enemy[] enemiesToSpawn;
    public Enemy[] hardEnemiesToSpawn;

    Rigidbody2D _rigidbody;
    Vector2 _speed;

    void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        int speedX = Random.Range(3, 5);
        if (Random.Range(0, 2) == 1)
        {
            speedX = -speedX;
        }
        _speed = new Vector2(speedX, 0);
        _rigidbody.velocity = _speed;
        // The first spawn comes after spawnRate seconds and then repeats at that interval, and
        // Spawn is looked up by its name.
        InvokeRepeating("Spawn", spawnRate, spawnRate);
    }

    void Spawn()
    {
        // A roll of 5 out of 0 to 5 gives a hard enemy one spawn in six when any are assigned, and
        // enemiesToSpawn must hold at least one entry.
        if (hardEnemiesToSpawn.Length >= 1 && Random.Range(0, 6) >= 5) {
            Instantiate(hardEnemiesToSpawn[Random.Range(0,hardEnemiesToSpawn.Length)], transform.position, transform.rotation);
        } else {
            Instantiate(enemiesToSpawn[Random.Range(0,enemiesToSpawn.Length)], transform.position, transform.rotation);
        }
    }

    public void Update()
    {
        // This restores the original velocity along with its direction: a speed cut to 1.5 goes
        // back to 4, while -4 after a reversal is kept.
        if ( _rigidbody.velocity.x > -2 && _rigidbody.velocity.x < 2){
            _rigidbody.velocity = _speed;
        }
    }
}
