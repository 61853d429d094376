/*
 * Spins an object around world up and bobs it vertically around its starting position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PickupAnim : MonoBehaviour
{
    public float degreesPerSecond = 15.0f;
    public float amplitude = 0.5f;
    public float frequency = 1f;

    Vector3 posOffset;
    Vector3 tempPos;

    void Start()
    {
        // The start position is the centre of the bob, and any other move of the object is
        // overwritten on the next frame.
        posOffset = transform.position;
    }

    void Update()
    {
        transform.Rotate(new Vector3(0f, Time.deltaTime * degreesPerSecond, 0f), Space.World);
        tempPos = posOffset;
        // The sine has a period of 2 / frequency seconds, so at frequency 1 and amplitude 0.5 the
        // object rises and falls 0.5 once every two seconds.
        tempPos.y += Mathf.Sin(Time.time * Mathf.PI * frequency) * amplitude;
        transform.position = tempPos;
    }
}
