using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverScript : MonoBehaviour
{
    private float TimeLeft;
    public string SceneToLoad;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        TimeLeft -= Time.deltaTime;
        if(TimeLeft < 0)
        {
            // SceneToLoad must name a scene that is in the build settings.
            SceneManager.LoadSceneAsync(SceneToLoad);
            enabled = false;
        }
    }
}
