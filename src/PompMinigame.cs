/*
 * Runs a timed minigame in which a room is placed at one of five positions chosen at start and the
 * player must reach it before the countdown ends. pompRoom sets inRoom and TimeLeft when the
 * player enters, so the win check below depends on it. Otherwise the lose state starts once and
 * the lobby loads after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class PompMinigame : MonoBehaviour
{
    public int RoomSpawn;

    /// <summary>
    /// RoomSpawn indexes this array, so it needs at least five entries for indices 0 to 4.
    /// </summary>
    public Vector3[] RoomPos = new Vector3[5];

    public float TimeLeft;
    public Transform Room;
    public TMP_Text TimeText;
    public GameObject AngryNOL;

    public bool inRoom;


    void Start()
    {
        Randomize();
    }

    void Update()
    {
        if(TimeLeft > 0)
        {
            TimeLeft -= Time.deltaTime;
        }

        // Once time is below zero, being in the room wins; otherwise the lose state shows once,
        // hiding the room, and the lobby loads 20 seconds later.
        if(TimeLeft < 0)
        {
            if(inRoom)
            {
                SceneManager.LoadScene("Win");
            }
            else if(Room.gameObject.activeSelf)
            {
                StartCoroutine(Lose());
                AngryNOL.SetActive(true);
                Room.gameObject.SetActive(false);
            }
        }
        
        // The "0" format rounds, so 3.6 seconds shows as "4 Seconds Left!".
        TimeText.text = TimeLeft.ToString("0") + " Seconds Left!";

        // The position is reapplied every frame, so RoomSpawn is the only source of the room's
        // placement.
        Room.position = RoomPos[RoomSpawn];
    }

    public void Randomize()
    {
        // Seeding from the clock's ticks gives a different choice on each run.
        Random.InitState((int)System.DateTime.Now.Ticks);
        // The integer upper bound is exclusive, giving 0 to 4.
        RoomSpawn = Random.Range(0,5);
    }

    public IEnumerator Lose()
    {
        yield return new WaitForSeconds(20);
       SceneManager.LoadSceneAsync("Lobby");
        
    }
}
