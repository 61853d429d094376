using UnityEngine;

public class FindMeBaldiScript : MonoBehaviour
{
    public AudioClip Line;

    bool SaidLine;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Once the player has triggered the line, the scene returns to Lobby as soon as the
        // AudioSource stops, which is after the line ends.
        if(!GetComponent<AudioSource>().isPlaying && SaidLine)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Each new touch plays the line again with PlayOneShot.
            GetComponent<AudioSource>().PlayOneShot(Line);
            SaidLine = true;
        }
    }
}
