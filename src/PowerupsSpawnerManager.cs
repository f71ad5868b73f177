/*
 * Counts down a random interval between the minimum and maximum each frame and, when it runs out,
 * draws a new interval and has every spawner create the same randomly chosen power-up at the same
 * slot.
 */
using UnityEngine;

public class PowerupsSpawnerManager : MonoBehaviour
{
    public float _minSpawnInterval = 2f;
    public float _maxSpawnInterval = 4f;
    public PowerUpsSpawner[] spawners;
    private bool _canSpawn;
    private float _timeToNextSpawn;


    void Start()
    {
        CalculateTimeToNextSpawn();
    }

    void Update()
    {
        _timeToNextSpawn -= Time.deltaTime;
        if (_timeToNextSpawn < 0f)
        {
            CalculateTimeToNextSpawn();
            SpawnEverySpawner();
        }
    }

    void CalculateTimeToNextSpawn()
    {
        _timeToNextSpawn = Random.Range(_minSpawnInterval, _maxSpawnInterval);
    }

    void SpawnEverySpawner()
    {
        // Integer ranges exclude the maximum, giving slots 0 to 3 and power-ups 0 or 1, so each
        // spawner needs at least four positions and two prefabs.
        int spawnPosition = Random.Range(0, 4);
        int powerUpSpawn = Random.Range (0, 2);

        foreach (PowerUpsSpawner spawner in spawners)
        {
            spawner.spawnAtPosition(spawnPosition, powerUpSpawn);
        }
    }
}
