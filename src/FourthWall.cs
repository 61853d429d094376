using UnityEngine;

public class FourthWall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // The sound restarts from the beginning on every entry by an object tagged Player.
            GetComponent<AudioSource>().Play();
        }
    }
}
