using UnityEngine;

public class BalloonMathScript : MonoBehaviour
{
    public Transform player;
    public int Answer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        // Every balloon runs this test on the same click, with the distance measured to the clicked
        // balloon. The clicked balloon's Answer is stored on the player for
        // MathMachine, and that balloon is hidden.
        if(Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider != null & hit.collider.GetComponent<BalloonMathScript>() && Vector3.Distance(player.position, hit.transform.position) <= 15)
        {
            FindObjectOfType<PlayerScript>().MathMachineAnswer = hit.collider.GetComponent<BalloonMathScript>().Answer;
            hit.collider.gameObject.SetActive(false);
        }
    }
}
