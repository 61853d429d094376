/*
 * Shows and unlocks the cursor, then on click starts loading the named scene in the background and
 * shows a loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{
    public GameObject LoadScreen;
    public string SceneToLoad;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(LoadGame);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    void Update()
    {
        
    }

   void LoadGame()
   {
        SceneManager.LoadSceneAsync(SceneToLoad);
        LoadScreen.SetActive(true);
   }
}
