/*
 * Turns a seed into a rose. Start textures the seed by its SeedNumber. Once growRose is set, the
 * next Update spawns rosePrefab at the seed with a random yaw and parents it under the seed. It
 * then textures the rose's stem and flower, gives the flower collider the same index and scales
 * the rose by colour band. The instantiateRose latch keeps this to one rose per seed. The roseNumb
 * loops act only where i equals the seed number, so in effect they index the texture arrays by
 * that number when it lies from 0 to 42.
 */
using UnityEngine;

public class GrowRoseFromSeed : MonoBehaviour
{
    public bool growRose;
    private bool instantiateRose;
    public GameObject rosePrefab;
    private GameObject rose;
    private GameObject flower;
    private GameObject flowerCollider;
    private GameObject stem;
    /// <summary>
    /// Within this class only its length, 43, is read, and it bounds the index loops.
    /// </summary>
    public int[] roseNumb = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42 };
    public Texture[] seedTextures = new Texture[0];
    public Texture[] stemTextures = new Texture[0];
    public Texture[] flowerTextures = new Texture[0];

    private void Start()
    {
        //set the seed texture according to it's number - 0-15: rn, 16-30: gn, 31-43: bn...
        for (int i = 0; i < roseNumb.Length; i++)
        {
            if (gameObject.GetComponent<SeedNumber>().seedNumber == i)
            {
                // seedTextures must have an entry at the seed's number, or this index is out of
                // range.
                GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex", seedTextures[i]);
            }
        }
    }

    private void Update()
    {
        //if the seed is planted or if it's sitting already in flower pit...
        if (growRose)
        {
            if (!instantiateRose)
            {
                Quaternion spawnRot = Quaternion.Euler(0, Random.Range(0, 360), 0);
                rose = Instantiate(rosePrefab, transform.position, spawnRot);
                rose.tag = "Rose";

                flower = rose.transform.GetChild(1).gameObject; //flower (skinned mesh)
                flowerCollider = rose.transform.GetChild(2).gameObject; //flower collider (cylinder)
                stem = rose.transform.GetChild(4).gameObject; //stem (skinned mesh)
                // As a child of the seed, the rose moves with it and is destroyed along with it.
                rose.transform.parent = transform;

                //set materials according to seed number - seed texture, flower texture and stem texture..
                for (int i = 0; i < roseNumb.Length; i++)
                {
                    if (gameObject.GetComponent<SeedNumber>().seedNumber == i)
                    {
                        stem.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", stemTextures[i]);
                        flower.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", flowerTextures[i]);
                        // This is written right after Instantiate and before any Start on the new
                        // rose runs, so RoseAnimation's Start can read the index from child 2 to
                        // pick its textures.
                        flowerCollider.GetComponent<RoseNumber>().roseNumber = i; //so we know which rose to take when placed in pit...
                         
                        //1. red - medium
                        if (gameObject.GetComponent<SeedNumber>().seedNumber >= 0 && gameObject.GetComponent<SeedNumber>().seedNumber <= 15)
                        {
                            // Each axis draws its own value, so a rose can come out slightly
                            // non-uniform, for example (0.31, 0.48, 0.4) in the red band.
                            Vector3 size = new Vector3(Random.Range(0.3f, 0.5f), Random.Range(0.3f, 0.5f), Random.Range(0.3f, 0.5f));
                            rose.transform.localScale = size;
                        }
                        //2. yellow - bigger
                        if (gameObject.GetComponent<SeedNumber>().seedNumber >= 16 && gameObject.GetComponent<SeedNumber>().seedNumber <= 30)
                        {
                            Vector3 size = new Vector3(Random.Range(0.4f, 0.6f), Random.Range(0.4f, 0.6f), Random.Range(0.4f, 0.6f));
                            rose.transform.localScale = size;
                        }
                        //3. blue - biggest
                        if (gameObject.GetComponent<SeedNumber>().seedNumber >= 31 && gameObject.GetComponent<SeedNumber>().seedNumber <= 43)
                        {
                            Vector3 size = new Vector3(Random.Range(0.6f, 0.7f), Random.Range(0.6f, 0.7f), Random.Range(0.6f, 0.7f));
                            rose.transform.localScale = size;
                        }
                    }
                }
                instantiateRose = true;
            }
        }
    }
}
