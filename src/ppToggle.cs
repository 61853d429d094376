/*
 * Keeps the PP object alive across scene loads and shows or hides it according to the boolean
 * passed to PPTOGGLE.
 */
using UnityEngine;

public class ppToggle : MonoBehaviour
{
    public GameObject PP;

    void Start()
    {
        
    }

    void Awake()
    {
        DontDestroyOnLoad(PP);
    }

    void Update()
    {
        
    }

    public void PPTOGGLE(bool Toggled)
    {
        if(Toggled)
        {
            PP.SetActive(true);
        }
        
        if(!Toggled)
        {
            PP.SetActive(false);
        }
    }
}
