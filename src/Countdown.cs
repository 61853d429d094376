/*
 * Plays a countdown by stepping down through the clip array, one clip each time the source goes
 * quiet while Counting is set.
 */
using UnityEngine;

public class Countdown : MonoBehaviour
{
    public AudioClip[] clips = new AudioClip[10];

    public bool Counting;

    public int NumberVal = 11;
    public AudioSource AudBase;
    // Update is called once per frame
    void Update()
    {
        if(!AudBase.isPlaying && Counting == true)
        {
            // Starting at 11 with ten clips, the first step gives 10, which is out of range and
            // plays nothing; then clips 9 down to 0 play, and at -1 ResetInt stops counting.
            NumberVal--;
            if(NumberVal >= 0 && NumberVal < clips.Length)
            {
                AudBase.PlayOneShot(clips[NumberVal]);
            }
            if(NumberVal < 0)
            {
                ResetInt();
            }
        }
    }
    void ResetInt()
    {
        Counting = false;
        // Reset to Length + 1 so that the next count again starts with one silent step.
        NumberVal = clips.Length + 1;
    }
}
