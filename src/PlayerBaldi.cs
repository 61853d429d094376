/*
 * Moves the player forward at a constant speed every frame, strafes with A/D or the arrow keys,
 * and returns to MainMenu on Escape or Q.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBaldi : MonoBehaviour
{
    public float FowardSpeed;
    public float StrafeSpeed;
    void Start()
    {
        // Locks and hides the cursor directly rather than through CursorController.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Forward motion needs no input, so the player keeps moving on every frame.
        transform.position += transform.forward * Time.deltaTime * FowardSpeed;
        // Both checks use StrafeSpeed, so holding left and right together cancels out.
        if(Input.GetKey("a") || Input.GetKey("left"))
        {
            transform.position -= transform.right * Time.deltaTime * StrafeSpeed;
        }
        if (Input.GetKey("d") || Input.GetKey("right"))
        {
            transform.position += transform.right * Time.deltaTime * StrafeSpeed;
        }

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Q))
        {
            SceneManager.LoadSceneAsync("MainMenu");
        }
    }
}
