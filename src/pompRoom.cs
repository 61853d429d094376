/*
 * Marks the player as in the room when the Player tag enters its trigger and plays a sound.
 */
using UnityEngine;

public class pompRoom : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            FindObjectOfType<PompMinigame>().inRoom = true;
            // Setting the time to 4 means the win scene loads about four seconds after entry.
            FindObjectOfType<PompMinigame>().TimeLeft = 4;
            GetComponent<AudioSource>().Play();
        }
    }
}
