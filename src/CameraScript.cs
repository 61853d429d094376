using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public Transform playerTransform;
    public float mouseSensitivity;
    public float xRotation = 0;
    // Start is called before the first frame update
    void Start()
    {
        FindObjectOfType<CursorController>().LockCursor();
        xRotation = 0;
        // The sensitivity is written by mouseSlider. Without that key it reads 0, and the view
        // does not turn.
        mouseSensitivity = PlayerPrefs.GetFloat("Sensitivity");
    }

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * Time.deltaTime * mouseSensitivity;
        float mouseY = Input.GetAxis("Mouse Y") * Time.deltaTime * mouseSensitivity;

        xRotation = Mathf.Clamp(xRotation, -90, 90);

        // Horizontal mouse movement turns the whole player transform around the up axis.
        playerTransform.Rotate(Vector3.up * mouseX);
    }
}
