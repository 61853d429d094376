/*
 * Defines an asset type that holds a single audio clip.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Sound", menuName = "SoundObject")]
public class SoundObject : ScriptableObject
{
    public AudioClip SoundClip;
}
