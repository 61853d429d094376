/*
 * Attaches a click handler to this object's Button that quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitButton : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ExitGame);
    }

    void Update()
    {
        
    }

    void ExitGame()
    {
        Application.Quit();
        Debug.Log("GAME QUIT");
    }
}
