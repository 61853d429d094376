/*
 * On a left click that hits a lever while the camera is within 15 units of this lever, it tells
 * KeyGameController the lever was found and lowers the lever model by 2.5 units, once.
 */
using UnityEngine;
using TMPro;

public class LeverScript : MonoBehaviour
{
    public GameObject REGLever;

    bool Pulled;
    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {
        RaycastHit hit;
        if(Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && !Pulled && hit.collider != null & hit.collider.GetComponent<LeverScript>() && Vector3.Distance(this.transform.position, Camera.main.transform.position) <= 15)
        {
            FindObjectOfType<KeyGameController>().FoundLever = true;
            REGLever.transform.position += Vector3.down * 2.5f;
            // Pulled blocks later clicks, so the model is lowered only once.
            Pulled = true;
        }
    }
}
