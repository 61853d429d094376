/*
 * Holds a target's health and subtracts each hit; at zero or below, it destroys the object and
 * spawns the Fire prefab in its place.
 */
using UnityEngine;

public class GunTargetScript : MonoBehaviour
{
    public float Health = 10;
    public GameObject Fire;

    public void TakeDamage (float amount)
    {
        Health -= amount;
        if(Health <= 0f)
        {
            Die();
        }
    }

    public void Die()
    {
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so transform can still be read here.
        Instantiate(Fire, transform.position, transform.rotation);
    }
}
