/*
 * Tracks a 45-second round in which five generators must be fixed. GenoScript raises GenosFixed;
 * reaching 5 loads the Win scene, and running out of time loads the Lobby.
 */
using UnityEngine;
using TMPro;
public class GenoGameController : MonoBehaviour
{
    public float TimeLeft = 45;

    public int GenosFixed;
    public TMP_Text GenoText;
    public TMP_Text TimeText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        TimeLeft -= Time.deltaTime;
        if (TimeLeft < 0)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Lobby");
            // Disabling the script stops Update, so the Lobby load is requested only once.
            enabled = false;
        }
        if (GenosFixed == 5)
        {
            new WaitForSeconds(3);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Win");
        }
        // ToString("0") rounds, so 44.6 seconds left shows as 45.
        TimeText.text = "TimeLeft:" + TimeLeft.ToString("0");
        GenoText.text = GenosFixed.ToString() + "/5 Genorators Fixed";
    }
}
