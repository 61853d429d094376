using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverScript : MonoBehaviour
{
    private float TImeLeft;
    public string SceneToLoad;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        TImeLeft -= Time.deltaTime;
        if(TImeLeft < 0)
        {
            // SceneToLoad must name a scene that is in the build settings.
            SceneManager.LoadSceneAsync(SceneToLoad);
            enabled = false;
        }
    }
}
