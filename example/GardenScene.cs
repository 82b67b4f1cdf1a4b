using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene from blank placeholder objects, sets what the inspector
/// would set and runs frames. The example and the tests both build their scene here.
/// </summary>
public class GardenScene
{
    public const float frameTime = 0.02f;
    public readonly GameObject audioScripts;
    public readonly GameObject sky;
    public readonly GameObject flowerBed;
    public readonly GameObject rosePrefab;
    public readonly GameObject linkPrefab;

    public GardenScene(int randomSeed = 1)
    {
        Host.Reset(randomSeed);
        Fabric.EventManager.Instance.postedEvents.Clear();

        audioScripts = new GameObject("AudioScripts");
        audioScripts.AddComponent<FabricCommunicatorAudio>();
        Host.Load(audioScripts);

        sky = new GameObject("Sky");
        sky.AddComponent<MeshRenderer>();
        DayCicle dayCicle = sky.AddComponent<DayCicle>();
        dayCicle.fogMidnight = new Color(0.05f, 0.05f, 0.2f);
        dayCicle.fogMorning = new Color(1f, 0.7f, 0.5f);
        dayCicle.fogDay = new Color(0.7f, 0.85f, 1f);
        dayCicle.fogAfternoon = new Color(1f, 0.5f, 0.3f);
        Host.Load(sky);

        rosePrefab = Rose();
        linkPrefab = new GameObject("Link");
        linkPrefab.AddComponent<LineRenderer>();
        Child(linkPrefab, "Strand").transform.localPosition = new Vector3(1, 0, 0);

        // Raised a little, so that the rocks on its ring have a height to bounce on.
        flowerBed = new GameObject("FlowerBed");
        flowerBed.transform.localPosition = new Vector3(0, 0.5f, 0);
        flowerBed.transform.localScale = new Vector3(10, 1, 10);
        CreateGarden garden = flowerBed.AddComponent<CreateGarden>();
        garden.prefab = GardenObject("Rock", false);
        garden.grassPrefab = GardenObject("Grass", true);
        garden.buttercupPrefab = GardenObject("Buttercup", true);
        garden.wheatPrefab = GardenObject("Wheat", true);
        Host.Load(flowerBed);
    }

    /// <summary>
    /// A seed come out of the ground, as the game spawns it.
    /// </summary>
    public GameObject Seed(int seedNumber)
    {
        GameObject seed = new GameObject("Seed") { tag = "Seed" };
        seed.AddComponent<SeedNumber>().seedNumber = seedNumber;
        seed.AddComponent<MeshRenderer>();
        GrowRoseFromSeed grow = seed.AddComponent<GrowRoseFromSeed>();
        grow.rosePrefab = rosePrefab;
        grow.seedTextures = Textures("seed");
        grow.stemTextures = Textures("stem");
        grow.flowerTextures = Textures("flower");
        seed.AddComponent<SeedJump>();
        Shrinkable(seed);
        Host.Load(seed);
        return seed;
    }

    /// <summary>
    /// A pit at x; with a rose number, a rose of that number stands in its pot
    /// (pit / TapShape / rose).
    /// </summary>
    public GameObject Pit(string name, float x, int? roseNumber)
    {
        GameObject pit = new GameObject(name) { tag = "Pit" };
        pit.transform.localPosition = new Vector3(x, 0, 0);
        pit.AddComponent<PitTrigger>().lineRendererPrefab = linkPrefab;
        pit.AddComponent<Collider>();
        Shrinkable(pit);
        Host.Load(pit);
        if (roseNumber != null)
        {
            GameObject tapShape = Child(pit, "TapShape");
            tapShape.transform.localPosition = Vector3.zero;
            Host.Load(tapShape);
            GameObject rose = UnityEngine.Object.Instantiate(rosePrefab, pit.transform.position, Quaternion.identity);
            rose.tag = "Rose";
            rose.transform.parent = tapShape.transform;
            rose.transform.GetChild(2).GetComponent<RoseNumber>().roseNumber = roseNumber.Value;
        }
        return pit;
    }

    /// <summary>
    /// Runs frames of frameTime for the given seconds, calling eachFrame before each one.
    /// </summary>
    public static void Run(float seconds, Action eachFrame = null)
    {
        for (int frame = 0; frame < Math.Round(seconds / frameTime); frame++)
        {
            eachFrame?.Invoke();
            Host.Frame(frameTime);
        }
    }

    /// <summary>
    /// A tap or a press on the object, as the engine delivers it.
    /// </summary>
    public static void Tap(GameObject target)
    {
        target.SendMessage("OnMouseDown");
    }

    /// <summary>
    /// What the engine's physics delivers to both pits while they touch (OnTriggerStay) or as
    /// they part (OnTriggerExit).
    /// </summary>
    public static void Trigger(string message, GameObject a, GameObject b)
    {
        a.SendMessage(message, b.GetComponent<Collider>());
        b.SendMessage(message, a.GetComponent<Collider>());
    }

    public static GameObject[] Tagged(string tag)
    {
        return Host.scene.Where(g => g.tag == tag).ToArray();
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    /// <summary>
    /// The direction from one point to another seen from above, in degrees from the x axis.
    /// </summary>
    public static float Bearing(Vector3 from, Vector3 to)
    {
        Vector3 d = to - from;
        return MathF.Atan2(d.z, d.x) / Mathf.Deg2Rad;
    }

    private static GameObject GardenObject(string tag, bool plant)
    {
        GameObject prefab = new GameObject(tag) { tag = tag };
        Wobble wobble = prefab.AddComponent<Wobble>();
        wobble.plant = plant;
        wobble.rock = !plant;
        Shrinkable(prefab);
        return prefab;
    }

    // The curve runs from 0 to 1, as set in the inspector.
    private static void Shrinkable(GameObject target)
    {
        target.AddComponent<ReplaceOrDestroy>().animationCurveCenter = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    }

    /// <summary>
    /// The rose prefab with the layout the scripts index: 0 armature (0/0/0/2/15 the pistil
    /// bone), 1 flower, 2 flower collider, 3 stamen, 4 stem.
    /// </summary>
    private static GameObject Rose()
    {
        GameObject rose = new GameObject("Rose");
        Animation animation = rose.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "Take 001", length = 4.5f };
        RoseAnimation roseAnimation = rose.AddComponent<RoseAnimation>();
        roseAnimation.startAnimationFrame = 0.2f;
        roseAnimation.flowerTextures = Textures("flower");
        roseAnimation.stemTextures = Textures("stem");
        Shrinkable(rose);

        GameObject spine = Child(Child(Child(rose, "Armature"), "Hips"), "Spine");
        Child(spine, "Leaf0");
        Child(spine, "Leaf1");
        GameObject petals = Child(spine, "Petals");
        for (int i = 0; i < 15; i++)
        {
            Child(petals, "Petal" + i);
        }
        Child(petals, "Pistil").transform.localPosition = new Vector3(0, 1.2f, 0.1f);
        Child(rose, "Flower").AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
        Child(rose, "FlowerCollider").AddComponent<RoseNumber>();
        Child(rose, "Stamen");
        Child(rose, "Stem").AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
        return rose;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static Texture[] Textures(string kind)
    {
        return Enumerable.Range(0, 43).Select(i => new Texture { name = kind + i }).ToArray();
    }
}
