/*
 * Shows a random sum and checks it against the value BalloonMathScript stores in
 * PlayerScript.MathMachineAnswer when the player clicks a machine within 20 units. A right answer
 * reveals the sum, destroys that machine's balloons over up to two seconds and plays ten pops; a
 * wrong one plays a buzz unless the source is already playing.
 */
using UnityEngine;
using TMPro;

public class MathMachine : MonoBehaviour
{
    public GameObject[] Balloons = new GameObject[0];
    int Num1;
    int Num2;
    int solution;

    bool Answered;

    public TextMeshPro tmp;

    public Transform playerTransform;
    public AudioSource buzzSound;
    public SoundObject pop;
    public SoundObject buzz;
    public TMP_Text subText;
    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes the max, so Num1 is 1 to 3 and Num2 is 1 to 4, giving sums
        // of 2 to 7; for example, 3 + 4 expects 7.
        Num1 = Random.Range(1, 4);
        Num2 = Random.Range(1, 5);

        tmp.text = Num1 + "   +   " + Num2 + "        ?";
        solution = Num1 + Num2;
    }

    void Update()
    {
        RaycastHit hit;
        // Every machine runs this on the same click. Distance is measured to the clicked machine,
        // and the answer is checked against it.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && Input.GetMouseButtonDown(0) && Vector3.Distance(playerTransform.position, hit.transform.position) <= 20 && hit.collider != null)
        {
            // Works on the clicked machine's fields rather than this one's, so the result is the
            // same whichever machine's Update handles the click.
            MathMachine machine = hit.collider.gameObject.GetComponent<MathMachine>();
            if (machine != null && !machine.Answered)
            {
                if (playerTransform.GetComponent<PlayerScript>().MathMachineAnswer == machine.solution)
                {
                    // Answered stops later clicks on this machine from buzzing or replaying the
                    // pops.
                    machine.Answered = true;
                    machine.tmp.text = machine.Num1 + "   +   " + machine.Num2 + "        " + machine.solution;
                    for(int i = 0; i < machine.Balloons.Length; i++)
                    {
                        Destroy(machine.Balloons[i], Random.Range(0.2f, 2f));
                    }
                    // The delay is drawn once, so all ten pops share one spacing of 0.2 to 0.5
                    // seconds, and the coroutine runs on this component.
                    StartCoroutine(machine.buzzSound.PlayMultiple(machine.pop.SoundClip, 10, Random.Range(0.2f, 0.5f)));
                }
                else
                {
                    if (!machine.buzzSound.isPlaying)
                    {
                        machine.buzzSound.PlayOneShot(machine.buzz.SoundClip);
                    }
                    machine.Answered = false;
                }
            }
        }
    }
}
