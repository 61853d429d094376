/*
 * Drains hydration by 2 per second and reloads this scene if it drops below zero, and loads the
 * win scene once the 50-second timer runs out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class WaterGame : MonoBehaviour
{
    public float Hydration = 15;
    public float TimeLeft = 50;
    public TMP_Text CountDownTEXT;
    public TMP_Text HydroTEXT;

    void Update()
    {
        HydroTEXT.text = "Hydration:"+Hydration.ToString("0");
        // At the starting value of 15, the player has 7.5 seconds before the reload unless they
        // drink.
        Hydration -= Time.deltaTime*2;
        if (Hydration < 0)
        {
            SceneManager.LoadScene("WaterGame");
        }
        CountDownTEXT.text = "Time Left:" + TimeLeft.ToString("0");
        TimeLeft -= Time.deltaTime;
        if (TimeLeft < 0)
        {
            SceneManager.LoadScene("Win");
        }
    }
}
