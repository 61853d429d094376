using UnityEngine;

public class NPC : MonoBehaviour
{
    public Transform Player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The destination is set again each frame to follow the player, which needs an agent on a
        // baked NavMesh.
        GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(Player.position);
    }
}
