/*
 * Tints scene colours when the "BBOn" preference is "true". With RedLight off, Start gives dark
 * and lit tiles a random grey within their ranges, sets fade tiles to a fixed grey and colours
 * sprites from the scene's meshes. With RedLight on, LateUpdate paints every mesh material and
 * sprite red each frame. Start also gives any sprite object without a Billboard one and scales it
 * to 2.
 */
using UnityEngine;

public class LightingTest : MonoBehaviour
{
    public MeshRenderer[] tilesDark = new MeshRenderer[0];
    public MeshRenderer[] tilesLit = new MeshRenderer[0];
    public MeshRenderer[] tilesFade = new MeshRenderer[0];
    private MeshRenderer[] allTiles = new MeshRenderer[0];

    private SpriteRenderer[] spriteRenderers = new SpriteRenderer[0];

    public bool RedLight;
    public float MinValueDark = 0.5f;
    public float MaxValueDark = 0.55f;

    public float MinValueLit = 1.0f;
    public float MaxValueLit = 1.05f;

    public float fadeLevel = 0.8f;
    // Start is called before the first frame update
    void Start()
    {
        // The Billboard check stops a second one from being added to an object that already has
        // it.
        if (GetComponent<SpriteRenderer>() && !GetComponent<Billboard>())
        {
            gameObject.AddComponent<Billboard>();
            transform.localScale = new Vector3(2f, 2f, 2f);
        }
        if(PlayerPrefs.GetString("BBOn") == "true" && RedLight == false)
        {
            allTiles = FindObjectsOfType<MeshRenderer>();
            spriteRenderers = FindObjectsOfType<SpriteRenderer>();

            for (int i = 0; i < tilesDark.Length; i++)
            {
                // Float Random.Range includes both ends, so by default a dark tile gets a grey
                // from 0.5 to 0.55.
                float value = Random.Range(MinValueDark, MaxValueDark);
                tilesDark[i].material.color = new Color(value, value, value);
            }
            for (int i = 0; i < tilesLit.Length; i++)
            {
                float value = Random.Range(MinValueLit, MaxValueLit);
                tilesLit[i].material.color = new Color(value, value, value);
            }
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                // The inner loop rewrites each sprite's colour once per mesh, so every sprite ends
                // with the colour of the last renderer in allTiles.
                for(int x = 0; x < allTiles.Length; x++)
                {
                    spriteRenderers[i].color = allTiles[x].material.color;
                }
            }
            // Fade tiles are coloured after the sprite pass, which read their colours as they were
            // before this step.
            for (int i = 0; i < tilesFade.Length; i++)
            {
                tilesFade[i].material.color = new Color(fadeLevel, fadeLevel, fadeLevel);
            }
            
        }
    }

    void LateUpdate()
    {
        if (PlayerPrefs.GetString("BBOn") == "true" && RedLight == true)
        {
            // Searched again every frame, so renderers created later are also painted red.
            allTiles = FindObjectsOfType<MeshRenderer>();
            spriteRenderers = FindObjectsOfType<SpriteRenderer>();
            for (int x = 0; x < allTiles.Length; x++)
            {
                allTiles[x].material.color = Color.red;
                for (int i = 0; i < spriteRenderers.Length; i++)
                {
                    spriteRenderers[i].color = Color.red;
                }
            }
        }
    }
}
