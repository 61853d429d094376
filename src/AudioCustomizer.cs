/*
 * Copies the inspector values onto the attached AudioSource every frame, then lets the chosen
 * preset override some of them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class AudioCustomizer : MonoBehaviour
{
    public float pitch;
    public float spatialBlend;
    public float volume;
    public float dopplerLevel;
    public float MinDistance;
    public float MaxDistance;
    public Presets presets;
    public enum Presets { Null, HighPitched, Earrape, ThreeDSound}
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // These copies run before the preset checks, so a preset's change to pitch or spatialBlend
        // reaches the source on the following frame.
        GetComponent<AudioSource>().pitch = pitch;
        GetComponent<AudioSource>().spatialBlend = spatialBlend;
        GetComponent<AudioSource>().volume = volume;
        GetComponent<AudioSource>().dopplerLevel = dopplerLevel;
        GetComponent<AudioSource>().minDistance = MinDistance;
        GetComponent<AudioSource>().maxDistance = MaxDistance;

        if(presets == Presets.Earrape)
        {
            // This runs on every frame that Earrape stays selected, and each run adds another
            // filter set to full distortion.
            gameObject.AddComponent<AudioDistortionFilter>().distortionLevel = 1;
        }
        if(presets == Presets.HighPitched)
        {
            pitch = 3;
        }
        if(presets == Presets.ThreeDSound)
        {
            spatialBlend = 1;
            // Linear rolloff makes volume fall in a straight line between MinDistance and
            // MaxDistance.
            GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
        }
    }
}
