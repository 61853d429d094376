using UnityEngine;

public class GenoScript : MonoBehaviour
{
    public Material GoodGenMat;
    public GenoGameController GGC;

    private Transform player;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerScript>().transform;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// OnMouseDown needs a collider and works only within 10 units of the player. Disabling the
    /// collider stops a repeated click from counting this generator again.
    /// </summary>
    private void OnMouseDown()
    {
        if(Vector3.Distance(player.position, transform.position) <= 10)
        {
            GetComponent<Collider>().enabled = false;
            GetComponent<MeshRenderer>().material = GoodGenMat;
            GGC.GenosFixed++;
        }
    }
}
