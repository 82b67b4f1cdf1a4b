/*
 * Populates the scene once, in Awake. It rings this object with numObjects copies of prefab at a
 * fixed distance of 5, each facing the centre at a random uniform size. It then scatters grass,
 * buttercup and wheat across a disc whose radius is half this object's x scale. The plant counts
 * are derived from that radius, and each plant is dropped to world height zero with a random yaw
 * and a random per-axis scale.
 */
using UnityEngine;

public class CreateGarden : MonoBehaviour
{
    public GameObject prefab;
    public int numObjects = 50;
    private float radius;
    public GameObject grassPrefab;
    public int numOfGrass;
    public GameObject buttercupPrefab;
    public int numOfButtercups;
    public GameObject wheatPrefab;
    public int numOfWheats;

    void Awake()
    {
        Vector3 center = transform.position;

        for (int i = 0; i < numObjects; i++)
        {
            // A uniform scale between 0.1 and 0.6 for each ring object.
            float scale = Random.Range(0.1f, 0.6f);

            Vector3 pos = RandomCircle(center, 5.0f);
            // Rotating forward onto the vector toward the centre makes each ring object face
            // inward; one placed at center + (5, 0, 0) looks along -x.
            Quaternion rot = Quaternion.FromToRotation(Vector3.forward, center - pos);
            GameObject instance = Instantiate(prefab, pos, rot);
            instance.transform.localScale = new Vector3(scale, scale, scale);
            
        }
        // The disc radius follows the object's x scale, so a scale of 10 gives radius 5, while the
        // ring above always uses its own fixed 5.
        radius = transform.localScale.x / 2f;
        // With radius 5 this gives 22 grass (22.5 rounds to even 22 under Mathf.RoundToInt), 8
        // buttercups and 15 wheat; the inspector counts are overwritten here.
        numOfGrass = Mathf.RoundToInt(radius * 4.5f);
        numOfButtercups = Mathf.RoundToInt(radius * 1.5f);
        numOfWheats = Mathf.RoundToInt(radius * 3.0f);

        for (int i = 0; i < numOfGrass; i++)
        {
            //create objects to plant in flowerbed...
            Vector3 spawnPos = transform.position + Random.insideUnitSphere * radius;
            Quaternion spawnRot = Quaternion.Euler(0, Random.Range(0, 360), 0);
            GameObject plant = Instantiate(grassPrefab, spawnPos, spawnRot);
            // Only x and z of the sphere sample are kept; y is forced to 0 in world space, not to
            // this object's own height.
            plant.transform.position = new Vector3(plant.transform.position.x, 0, plant.transform.position.z);
            plant.transform.localScale = new Vector3(Random.Range(1f, 2f), Random.Range(1f, 2f), Random.Range(1f, 2f));
        }
        for (int i = 0; i < numOfButtercups; i++)
        {
            //create objects to plant in flowerbed...
            Vector3 spawnPos = transform.position + Random.insideUnitSphere * radius;
            Quaternion spawnRot = Quaternion.Euler(0, Random.Range(0, 360), 0);
            GameObject plant = Instantiate(buttercupPrefab, spawnPos, spawnRot);
            plant.transform.position = new Vector3(plant.transform.position.x, 0, plant.transform.position.z);
            plant.transform.localScale = new Vector3(Random.Range(1f, 2f), Random.Range(1f, 2f), Random.Range(1f, 2f));
        }
        for (int i = 0; i < numOfWheats; i++)
        {
            //create objects to plant in flowerbed...
            Vector3 spawnPos = transform.position + Random.insideUnitSphere * radius;
            Quaternion spawnRot = Quaternion.Euler(0, Random.Range(0, 360), 0);
            GameObject plant = Instantiate(wheatPrefab, spawnPos, spawnRot);
            plant.transform.position = new Vector3(plant.transform.position.x, 0, plant.transform.position.z);
            plant.transform.localScale = new Vector3(Random.Range(1f, 2f), Random.Range(1f, 2f), Random.Range(1f, 2f));
        }
    }
    Vector3 RandomCircle(Vector3 center, float radius)
    {
        // The angle is uniform over 0 to 360 degrees, with sin on x and cos on z: 90 degrees lands
        // at center.x + radius, 0 degrees at center.z + radius, and y stays at the centre's
        // height.
        float ang = Random.value * 360;
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.y = center.y;
        pos.z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad);

        return pos;
    }
}
