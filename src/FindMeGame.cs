using UnityEngine;

public class FindMeGame : MonoBehaviour
{
    public Transform[] SpawnPoints = new Transform[90];

    public int SpawnChance;

    public Transform baldi;
    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range leaves out its upper bound, so every index from 0 to Length - 1 can
        // come up. Every slot must be assigned.
        SpawnChance = Random.Range(0, SpawnPoints.Length);
    }

    // Update is called once per frame
    void Update()
    {
        // Setting the position every frame keeps baldi pinned to the chosen point.
        baldi.position = SpawnPoints[SpawnChance].position;
    }
}
