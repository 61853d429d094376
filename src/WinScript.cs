/*
 * Greets the player by the name stored in PlayerPrefs and returns to the lobby five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class WinScript : MonoBehaviour
{
    bool Waited;
    public TMP_Text winText;
    void Start()
    {
        StartCoroutine(Wait());
        winText.text = "Good Job " + PlayerPrefs.GetString("PlayerName") +"!"; 
    }

    void Update()
    {
        
    }

    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadSceneAsync("Lobby");
        
    }
}
