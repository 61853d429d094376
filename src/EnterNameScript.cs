/*
 * Edits the saved player name and, when Enter is pressed with a non-empty name, loads the MainMenu
 * scene after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
public class EnterNameScript : MonoBehaviour
{
    public TMP_InputField inputField;
    // Start is called before the first frame update
    void Start()
    {
        inputField.text = PlayerPrefs.GetString("PlayerName");
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            if(inputField.text != "")
            {
                // Each Enter press made while text is present starts another Load coroutine.
                StartCoroutine(Load());
            }
        }
        // Saved on every frame, so the name is stored even if Enter is never pressed.
        PlayerPrefs.SetString("PlayerName", inputField.text);
    }
    IEnumerator Load()
    {
        yield return new WaitForSeconds(1);

        SceneManager.LoadSceneAsync("MainMenu");
    }
}
