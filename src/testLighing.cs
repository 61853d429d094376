/*
 * Gives this renderer's material a random color from tileColorDark at start.
 */
using UnityEngine;

public class testLighing : MonoBehaviour
{
    public Color[] tileColorDark;

    void Start()
    {
        int rand = Random.Range(0, tileColorDark.Length);
        GetComponent<Renderer>().material.color = tileColorDark[rand];
    }
}
