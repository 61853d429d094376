/*
 * Places the key at one of the preset positions each frame. Once the lever is pulled, it hides the
 * gate and the baldi object and loads the Win scene when WinDelay runs out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class KeyGameController : MonoBehaviour
{
    public Animator Gate;

    public Vector3[] KeyPositions = new Vector3[4];
    public GameObject baldi;

    public float WinDelay;

    public bool FoundLever;

    public Transform Key;
    public Transform pullLever;

    public int spawnchance;
    public bool IsRandom;
    // Start is called before the first frame update
    void Start()
    {
        if (IsRandom)
        {
            // Seeding from the current millisecond varies the pick between runs; with IsRandom
            // off, spawnchance keeps its inspector value.
            Random.seed = System.DateTime.Now.Millisecond;
            spawnchance = Random.Range(0, KeyPositions.Length);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (FoundLever)
        {
            baldi.SetActive(false);
            Gate.gameObject.SetActive(false);
            WinDelay -= Time.deltaTime;
        }
        // This check runs whether or not the lever was found, so WinDelay must start above zero.
        if(WinDelay <= 0)
        {
            SceneManager.LoadScene("Win");
        }
        Key.position = KeyPositions[spawnchance];
        // Indices 0 to 6 face 90 degrees, 7, 8 and anything above 9 face -90, and 9 keeps its
        // current rotation; with four random positions, only the first case occurs.
        if(spawnchance < 7)
        {
            Key.rotation = Quaternion.Euler(0f, 90f, 0f);
        }
        if(spawnchance > 6 && spawnchance != 9)
        {
            Key.rotation = Quaternion.Euler(0f, -90f, 0f);
        }
    }
}
