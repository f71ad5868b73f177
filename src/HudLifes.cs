/*
 * Shows the remaining lives as a row of images, turning the last filled one into the outline
 * sprite on damage and back into the ship sprite on recovery.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudLifes : MonoBehaviour
{
    public Image[] lives;
    public Sprite ship;
    public Sprite outline;
    int currentLive;

    void Awake()
    {
        currentLive = lives.Length;
}

    public void ApplyDamage()
    {
        currentLive--;

        // currentLive counts the filled images, so after the decrement it is the index to outline,
        // for example 3 becomes 2.
        if (currentLive >= 0)
        {
            lives[currentLive].sprite = outline;
        }
    }

    public void RecoverLife()
    {
        if (currentLive < 3)
        {
            lives[currentLive].sprite = ship;
            // The count is capped at 3, matching the ship's own life cap.
            currentLive = Mathf.Clamp(currentLive + 1, 0, 3);
        }    
    }
}
