/*
 * Keeps this object alive across scene loads.
 */
using UnityEngine;

public class ppObject : MonoBehaviour
{
    void Start()
    {
        
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        
    }
}
