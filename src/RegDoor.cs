/*
 * Makes a clickable door that shows its open material and plays a sound for five seconds, then
 * switches back. OnMouseDown and Update share IsOpen and OpenTime.
 */
using UnityEngine;

public class RegDoor : MonoBehaviour
{
    public MeshRenderer Side1;
    public MeshRenderer Side2;
    public Material OpenMat;
    public Material CloseMat;
    public BoxCollider Barrier;
    public AudioClip OpenAud;
    public AudioClip CloseAud;
    public Transform CameraTrans;
    public bool IsOpen;
    public float OpenTime;

    void Start()
    {
        
    }

    /// <summary>
    /// Clicking again while open restarts the five-second timer.
    /// </summary>
    private void OnMouseDown()
    {
        IsOpen = true;
        OpenTime = 5;
        Side1.material = OpenMat;
        Side2.material = OpenMat;
        GetComponent<AudioSource>().PlayOneShot(OpenAud);
    }

    void Update()
    {
        OpenTime -= Time.deltaTime;
        // The IsOpen check makes the close happen once, even though OpenTime keeps falling below
        // zero afterward.
        if(OpenTime < 0 & IsOpen == true)
        {
            IsOpen = false;
            Side1.material = CloseMat;
            Side2.material = CloseMat;
            GetComponent<AudioSource>().PlayOneShot(CloseAud);
        }
    }
}
