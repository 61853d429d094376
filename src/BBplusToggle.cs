/*
 * Keeps a UI toggle in step with the "BBOn" preference, which is stored as the string "true" or
 * "false" and read by LightingTest.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBplusToggle : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        // Any other stored value, including a missing key, shows the toggle as off.
        if (PlayerPrefs.GetString("BBOn") == "true")
        {
            GetComponent<Toggle>().isOn = true; 
        }
        else
        {
            GetComponent<Toggle>().isOn = false;
        }
    }

    public void ToggleIt(bool On)
    {
        if (On)
        {
            PlayerPrefs.SetString("BBOn", "true");
        }
        else
        {
            PlayerPrefs.SetString("BBOn", "false");
        }
    }
}
