using UnityEngine;

public class BeansScript : MonoBehaviour
{
    public GameObject Gum;
    public float spitTime;
    public float resetValue;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spawns a Gum projectile and plays the sound every resetValue seconds. The first shot
        // waits for the spitTime set in the inspector.
        spitTime -= Time.deltaTime;
        if (spitTime < 0)
        {
            Instantiate(Gum, transform.position, transform.rotation);
            GetComponent<AudioSource>().Play();
            spitTime = resetValue;
        }
    }
}
