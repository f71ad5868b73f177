using UnityEngine;

/// <summary>
/// Ends the game when a ship is destroyed and holds the explosion effect the ship leaves.
/// </summary>
public class GameController : MonoBehaviour
{
    public GameObject explosion;

    /// <summary>
    /// Ends the game for the player (1 or 2) whose ship was destroyed; the other player wins.
    /// </summary>
    public void EndGame(int player)
    {
        Debug.Log("Game over: player " + (player == 1 ? 2 : 1) + " wins");
    }
}
