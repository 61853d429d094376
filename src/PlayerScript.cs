/*
 * Moves the player each frame relative to its own facing, switches between a run and a walk speed
 * with Shift, and loads the main menu on Escape unless TestMode is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    CharacterController SelfController;
    public float WalkSpeed = 12f;

    public Transform CameraTrans;
    public bool GenoGame;
    public bool TestMode;
    public int MathMachineAnswer;

    void Start()
    {
        SelfController = GetComponent<CharacterController>();
    }

    void Awake()
    {

    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) & !TestMode)
        {
            SceneManager.LoadSceneAsync("MainMenu");
        }

        float X = Input.GetAxis("Horizontal");
        float Z = Input.GetAxis("Vertical");
        
        // Input is mapped onto the object's local right and forward axes, so movement follows
        // where the player faces.
        Vector3 MoveDir = transform.right * X + transform.forward * Z;

        SelfController.Move(MoveDir * WalkSpeed * Time.deltaTime);


        // Speed changes only on the press and release frames: outside GenoGame, holding Shift
        // gives 20 and releasing gives 12, the starting value; GenoGame uses 15 and 10.
        if(Input.GetKeyDown(KeyCode.LeftShift))
        {
            if(GenoGame)
            {
                WalkSpeed = 15;
            }
            else
            {
                WalkSpeed = 20;
            }
        }

         else if(Input.GetKeyUp(KeyCode.LeftShift))
        {
            if(GenoGame)
            {
                WalkSpeed = 10;
            }
            else
            {
                WalkSpeed = 12;
            }
        }
    }
}
