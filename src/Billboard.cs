using UnityEngine;

public class Billboard : MonoBehaviour
{
    private Camera m_Camera;
    // Start is called before the first frame update
    void Start()
    {
        // The camera is found by the object name "Main Camera", so renaming that object breaks
        // this lookup.
        m_Camera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// LateUpdate runs after the camera has moved for the frame. The sprite copies the camera's
    /// orientation instead of turning toward its position.
    /// </summary>
    void LateUpdate()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
            m_Camera.transform.rotation * Vector3.up);
    }
}
