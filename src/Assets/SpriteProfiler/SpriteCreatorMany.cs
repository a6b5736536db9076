/*
 * Spawns sprites at random screen positions on mouse clicks, for measuring how the sprite count
 * affects performance. Awake builds one Sprite per texture, and AddSprite places either a prefab
 * instance or a new GameObject carrying one of those sprites. The static counter is shared with
 * the profiler overlay through GetSpriteCount.
 */
using UnityEngine;

public class SpriteCreatorMany : MonoBehaviour {
    public GameObject[] prefabs = new GameObject[16];
    public Texture2D[] textures = new Texture2D[16];
    private Sprite[] sprites = new Sprite[16];
    public bool InstantiatePrefabs;
    private int powCounter = 10;
    /// <summary>
    /// Static, so the count belongs to the class rather than to one component.
    /// </summary>
    private static int SpriteCount = 0;

    void Awake()
    {
        // With one pixel per unit in Sprite.Create, this makes one world unit equal one screen
        // pixel.
        Camera.main.orthographicSize = Screen.height/2;
        for (int i = 0; i < textures.Length; i++)
        {
            sprites[i] = Sprite.Create(textures[i], new Rect(0f, 0f, textures[i].width, textures[i].height), new Vector2(0.5f, 0.5f), 1);
        }
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
           Application.Quit();
        }
        
        if (Input.GetMouseButtonDown(0))
        {
            // Clicking the top-left quarter adds one sprite, the top-right quarter adds ten, and
            // the bottom half clears and respawns.
            if (Input.mousePosition.y >= Screen.height / 2.0f)
            {
                if (Input.mousePosition.x <= Screen.width / 2.0f)
                {
                    AddSprite();
                }
                else
                {
                    AddSprite(10);
                }
            }
            else
            {
                for (int i = 0; i < SpriteCount; i++)
                {
                    // Only objects tagged "Respawn" are found and destroyed.
                    GameObject[] sprites = GameObject.FindGameObjectsWithTag("Respawn");

                    foreach (GameObject sprite in sprites)
                    {
                        GameObject.Destroy(sprite);
                    }
                }

                SpriteCount = 0;
                AddSprite(powCounter);
                // Each bottom-half click doubles the next batch: 10, 20, 40 and so on.
                powCounter *= 2;
            }
        }
    }

    private void AddSprite()
    {
        // Integer Range excludes the maximum, so X lies in [-width/2, width/2).
        float randX = Random.Range(-Screen.width / 2, Screen.width / 2);
        float randY = Random.Range(-Screen.height / 2, Screen.height / 2);
        // Cycles through 1..16; a SpriteCount of 17 gives 2, used below as index 1.
        int textureNumber = ((SpriteCount % 16) + 1);

        GameObject Sprite;

        if (InstantiatePrefabs)
        {
            Sprite = Instantiate(prefabs[textureNumber - 1]) as GameObject;
        }
        else
        {
            Sprite = new GameObject("Sprite" + SpriteCount);
            SpriteRenderer sprite = Sprite.AddComponent<SpriteRenderer>();
            sprite.sprite = sprites[textureNumber - 1];
            Sprite.tag = "Respawn";
        }

        Sprite.transform.position = new Vector3(randX, randY, 0);
        // Applies to both paths, so any prefab needs a SpriteRenderer.
        Sprite.GetComponent<SpriteRenderer>().sprite = sprites[textureNumber - 1];

        SpriteCount++;
    }

    private void AddSprite(int num)
    {
        for (int i = 0; i < num; i++)
        {
            AddSprite();
        }
    }

    public static int GetSpriteCount
    {
        get { return SpriteCount; }
    }
    }
