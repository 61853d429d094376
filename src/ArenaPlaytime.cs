using UnityEngine;
using UnityEngine.AI;
public class ArenaPlaytime : MonoBehaviour
{
    public NavMeshAgent baseAgent;

    public ArenaController controller;

    public float AttackCool;

    public Transform player;
    // Start is called before the first frame update
    void Start()
    {
        AttackCool = 3;
    }

    // Update is called once per frame
    void Update()
    {
        baseAgent.SetDestination(player.position);
        if (AttackCool > 0)
        {
            AttackCool -= Time.deltaTime;
        }

        // After a 3-second grace period from Start, the opponent deals 2 damage per second within
        // 15 units. The player's 20 health lasts 10 hits.
        if(Vector3.Distance(this.transform.position, player.position) <= 15 && AttackCool <= 0)
        {
            AttackCool = 1;

            controller.PlayerHealth -= 2;
        }
    }
}
