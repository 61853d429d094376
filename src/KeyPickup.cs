using UnityEngine;

public class KeyPickup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Clicking the key, which needs a collider, hides it and tells the scene's DoorKeyController
    /// that the key was taken.
    /// </summary>
    private void OnMouseDown()
    {
        gameObject.SetActive(false);
        FindObjectOfType<DoorKeyController>().HasKey = true;
    }
}
