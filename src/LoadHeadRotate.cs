using UnityEngine;

public class LoadHeadRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // unscaledDeltaTime keeps the spin at 150 degrees per second even when Time.timeScale is
        // 0.
        transform.Rotate(0,0,-150 * Time.unscaledDeltaTime);
    }
}
