/*
 * Runs a timed duel. An intro camera animation plays for the clip's length, then the main camera,
 * reticle and billboard take over. Each left click swings the sword, and if the ray hits an
 * ArenaPlaytime collider while the camera is within 20 units of the opponent, it takes 2 from the
 * opponent's 20 health. ArenaPlaytime lowers PlayerHealth from its own script, and Update loads
 * Win when the opponent drops to zero first or Lobby when the player does. A one-second cooldown
 * gates each swing and is shown as text while it runs.
 */
using UnityEngine;
using TMPro;
public class ArenaController : MonoBehaviour
{
    public AnimationClip cameraAnim;
    /// <summary>
    /// Starts at the clip length and counts down each frame; once it reaches zero, the intro camera
    /// is switched off on every later frame.
    /// </summary>
    public float animlength;

    public Camera animatedCamera;
    public Camera MainCam;

    public GameObject reticle;

    public Animator swordHandAnim;

    public TMP_Text AttackCooldownText;
    public TMP_Text oppenentHeatlthTXT;
    public TMP_Text PlayerHealthText;

    public Transform oppenent;

    public Billboard Billboard;
    
    public float AttackCoolDown;
    public int Opponenthealth;
    public int PlayerHealth;
    /// <summary>
    /// Won and Lost make each scene load get requested once, since Update keeps running on the
    /// frames before the new scene replaces this one.
    /// </summary>
    public bool Won;
    public bool Lost;
    // Start is called before the first frame update
    void Start()
    {
        animlength = cameraAnim.length;
        Opponenthealth = 20;
        PlayerHealth = 20;
        FindObjectOfType<CursorController>().LockCursor();

        // Kept off during the intro and turned back on by Update once animlength reaches zero.
        Billboard.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Opponenthealth <= 0 & PlayerHealth > 0 && !Won)
        {
            Won = true;

            UnityEngine.SceneManagement.SceneManager.LoadScene("Win");
        }
        if(PlayerHealth <= 0 & Opponenthealth > 0 && !Lost)
        {
            Lost = true;

            UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
        }
        PlayerHealthText.text = "Your Health: " + PlayerHealth;
        oppenentHeatlthTXT.text = "Enemy Health: " + Opponenthealth;
        if(AttackCoolDown <= 0)
        {
            AttackCooldownText.gameObject.SetActive(false);
        }
        if(animlength > 0)
        {
            animlength -= Time.deltaTime;
        }
        if(animlength <= 0)
        {
            animatedCamera.gameObject.SetActive(false);
            MainCam.gameObject.SetActive(true);
            reticle.SetActive(true);
            Billboard.enabled = true;
        }
        if(AttackCoolDown > 0)
        {
            AttackCooldownText.gameObject.SetActive(true);
            // ToString("0") rounds, so a cooldown of 0.6 shows as 1.
            AttackCooldownText.text = "Attack Cooldown:" + AttackCoolDown.ToString("0");
            AttackCoolDown -= Time.deltaTime;
        }
        RaycastHit hit;
        if(Input.GetMouseButtonDown(0) && AttackCoolDown <= 0)
        {
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.GetComponent<ArenaPlaytime>() && PlayerHealth > 0 & Opponenthealth > 0 && Vector3.Distance(oppenent.position, Camera.main.transform.position) <= 20)
            {
                Opponenthealth -= 2;
            }
            swordHandAnim.SetTrigger("swing");
            // Set on hits and misses alike, so every click starts a one-second wait before the
            // next swing counts.
            AttackCoolDown = 1;
        }
    }
}
