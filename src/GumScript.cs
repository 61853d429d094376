/*
 * Moves a spawned gum object along world forward at a random speed, destroys it when its life runs
 * out, and reloads the BeansMiniGame scene when it touches the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GumScript : MonoBehaviour
{
    public float life = 10;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        speed = Random.Range(20f, 50f);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            SceneManager.LoadScene("BeansMiniGame");
        }
    }
    void Update()
    {
        life-= Time.deltaTime;
        if (life <= 0)
        {
            Destroy(gameObject);
        }
        // Vector3.forward is in world space, so the rotation given at spawn does not change the
        // direction of travel.
        transform.position += Vector3.forward * Time.deltaTime * speed;
    }
}
