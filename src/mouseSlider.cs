using UnityEngine;
using UnityEngine.UI;

public class mouseSlider : MonoBehaviour
{
    public Slider baseSlider;
    // Start is called before the first frame update
    void Start()
    {
        // A first-time default of 0.5 means the slider and CameraScript start at 0.5 instead of 0.
        if (!PlayerPrefs.HasKey("Sensitivity"))
        {
            PlayerPrefs.SetFloat("Sensitivity", 0.5f);
        }
        baseSlider.value = PlayerPrefs.GetFloat("Sensitivity");
    }

    // Update is called once per frame
    void Update()
    {
        // Saved every frame, so a slider move is kept at once.
        PlayerPrefs.SetFloat("Sensitivity", baseSlider.value);
    }
}
