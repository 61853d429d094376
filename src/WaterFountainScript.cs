/*
 * Lets the player, within 10 units, click to add 2 hydration to the linked WaterGame, up to the
 * hydration it had in Awake. After seven uses the fountain stops working.
 */
using UnityEngine;

public class WaterFountainScript : MonoBehaviour
{
    public WaterGame waterGame;
    public Transform player;
    public float MaxHydro;
    public int uses = 0; 
    private bool Used = false;

    void Start()
    {
        uses = 0;
    }

    void Awake()
    {
        MaxHydro = waterGame.Hydration;
    }

    private void OnMouseDown()
    {
        // The check that hydration differs from MaxHydro allows a click only when hydration is
        // below the cap.
        if (Vector3.Distance(player.position, this.transform.position) <= 10 && waterGame.Hydration != MaxHydro && Used == false)
        {
        waterGame.Hydration = waterGame.Hydration + 2.0f;
        uses = uses + 1;
        }
    }

    private void LateUpdate()
    {
        // A click can overshoot the cap: 14 plus 2 gives 16, which is cut back to 15 here.
        if (waterGame.Hydration > MaxHydro)
        {
            waterGame.Hydration = MaxHydro;
        }
    }

    void Update()
    {
        if (uses == 7)
        {
            Used = true;
        }
    }
}
