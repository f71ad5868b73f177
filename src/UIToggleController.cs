/*
 * Binds a toggle to the Hints preference: the toggle starts on when the stored value is 1, and
 * each change writes 1 or 0 back.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToggleController : MonoBehaviour
{
    private Toggle toggle;

    void Start()
    {
        toggle = GetComponent<Toggle>();
        toggle.isOn = PlayerPrefs.GetInt("Hints") == 1;

        toggle.onValueChanged.AddListener(delegate
        {
            ToggleHints(toggle);
        });
    }

    public void ToggleHints(Toggle newValue)
    {
        // This reads the component's own state rather than the argument passed in.
        int isOn = toggle.isOn ? 1 : 0;
        PlayerPrefs.SetInt("Hints", isOn);
    }
}
