using UnityEngine;

public class PreferencesController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hints default to on (1) only on the first run; an existing choice is kept.
        if (!PlayerPrefs.HasKey("Hints"))
            PlayerPrefs.SetInt("Hints", 1);
    }

    public string GetPlayerPref(string key)
    {
        return PlayerPrefs.GetString(key);
    }
}
