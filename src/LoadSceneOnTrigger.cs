using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadSceneOnTrigger : MonoBehaviour
{
    public string SceneToLoad;
    public GameObject LoadingScreen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Once the knock-over has happened, the collider becomes a trigger. Unity only allows a
        // MeshCollider to be a trigger when it is convex.
        if(FindObjectOfType<BackroomsKnockOver>() && FindObjectOfType<BackroomsKnockOver>().exitAvilible)
        {
            this.GetComponent<MeshCollider>().isTrigger = true;
            GetComponent<MeshCollider>().convex = true;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // The object's name chooses the behaviour. "Random" loads a random build index from 4
            // to 9, because the upper bound is left out.
            if(this.gameObject.name == "Random")
            {
                SceneManager.LoadSceneAsync(Random.Range(4, 10));
                LoadingScreen.SetActive(true);
            }
            // "Exit" loads only after the knock-over. Every other name runs the else branch.
            else if(this.gameObject.name == "Exit")
            {
                if (FindObjectOfType<BackroomsKnockOver>().exitAvilible)
                {
                    SceneManager.LoadSceneAsync(SceneToLoad);
                }
            }
            else
            {
                SceneManager.LoadSceneAsync(SceneToLoad);
                LoadingScreen.SetActive(true);
                GetComponent<Collider>().enabled = false;
            }
        }
    }
}
