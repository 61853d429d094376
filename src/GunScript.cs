/*
 * Fires a hitscan ray from the camera on every frame the left button is held, damaging any
 * GunTargetScript it hits, and shows the firing sprite until one second after the button is
 * released.
 */
using UnityEngine;

public class GunScript : MonoBehaviour
{
    public float damage = 1;
    public float range = 100;

    public Camera fpsCam;

    public Sprite[] gunSprites = new Sprite[2];

    public float SpriteChangetime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        SpriteChangetime -= Time.deltaTime;
        // GetMouseButton is true on every held frame, so damage lands once per frame; at damage 1,
        // a target with 10 health falls after 10 held frames.
        if (Input.GetMouseButton(0))
        {
            Shoot();
            GetComponent<SpriteRenderer>().sprite = gunSprites[1];
            // Reset on each held frame, so the countdown to the idle sprite only starts after
            // release.
            SpriteChangetime = 1;
        }
        if (SpriteChangetime < 0)
        {
            GetComponent<SpriteRenderer>().sprite = gunSprites[0];
        }
    }

    void Shoot()
    {
        RaycastHit hit;
        // Anything farther than range (100 units by default) is not hit.
        if (Physics.Raycast(fpsCam.transform.position, fpsCam.transform.forward, out hit, range)){
            Debug.Log(hit.transform.name);

            GunTargetScript target = hit.transform.GetComponent<GunTargetScript>();
            if(target != null)
            {
                target.TakeDamage(damage);
            }
        }
    }
}
