/*
 * Coroutine extension that plays a clip amount times on one source, waiting delay seconds after
 * each play; it only runs when started with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public static class AudMan
{
    public static IEnumerator PlayMultiple(this AudioSource source, AudioClip clip, float amount, float delay)
    {
        for (int i = 0; i < amount; i++)
        {
            source.PlayOneShot(clip);
            yield return new WaitForSeconds(delay);
        }
    }
}
