/*
 * Makes a door that shows its open material and plays its sound when the player enters its
 * trigger, then shows the closed material after three seconds.
 */
using UnityEngine;

public class SwingDoor : MonoBehaviour
{
    public Material Open;
    public Material Closed;
    public MeshRenderer Side1;
    public MeshRenderer Side2;
    public bool IsOpen;
    public float OpenTime;

    void Start()
    {
        
    }

    void Update()
    {
        OpenTime -= Time.deltaTime;
        if(OpenTime < 0 & IsOpen == true)
        {
            IsOpen = false;
            Side1.material = Closed;
            Side2.material = Closed;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            IsOpen = true;
            // Entering again while open resets the timer to three seconds.
            OpenTime = 3;
            Side1.material = Open;
            Side2.material = Open;
            GetComponent<AudioSource>().Play();
        }
    }
}
