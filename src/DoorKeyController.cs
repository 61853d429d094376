using UnityEngine;

public class DoorKeyController : MonoBehaviour
{
    public int activeChance;
    public GameObject doorKey;
    public GameObject Door;

    public bool HasKey;
    // Start is called before the first frame update
    void Start()
    {
        // The chance is rolled once per scene load, and the key is shown only when the roll equals
        // 60.
        activeChance = Random.Range(0, 61);
    }

    // Update is called once per frame
    void Update()
    {
        if(activeChance == 60)
        {
            doorKey.SetActive(true);
        }
        // HasKey is set by KeyPickup. When it is set, both the door and the key object are
        // removed.
        if(HasKey == true)
        {
            Destroy(Door);
            Destroy(doorKey);
        }
    }
}
