/*
 * Spawns the chosen power-up prefab at the chosen position, unrotated and unparented, and both
 * indices must be in range.
 */
using UnityEngine;

public class PowerUpsSpawner : MonoBehaviour
{
    public Transform[] spawnPositions;
    public GameObject[] powerUps;

    public void spawnAtPosition(int indexPosition, int indexPowerUp)
    {
        Instantiate(powerUps[indexPowerUp], spawnPositions[indexPosition].position, Quaternion.identity);
    }
}
