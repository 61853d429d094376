using UnityEngine;
using UnityEngine.UIElements;

public class BackroomsKnockOver : MonoBehaviour
{
    public bool exitAvilible;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The added Rigidbody lets physics knock the object over. LoadSceneOnTrigger reads
    /// exitAvilible to open the exit.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            gameObject.AddComponent<Rigidbody>();
            exitAvilible = true;
        }
    }
}
