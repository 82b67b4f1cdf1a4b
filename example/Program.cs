/*
 * Builds the garden scene through GardenScene, then drives it job by job: layout, day cycle, seed
 * spawn and jump, rose growth and animation, taps on each garden object, shrinking, and pit
 * pairing. Each job sets a field, taps or sends trigger messages, runs frames through
 * GardenScene.Run or Every, then prints readings from transforms, materials, posted Fabric events
 * and Host.scene. State carries from job to job: the seed spawned for the jump is the one grown
 * into a rose, and that rose and seed are shrunk later, so the jobs must run in this order.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the garden scene, runs its frames and prints one line per job saying what the scripts
/// did.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The default seed 1 resets Host and reseeds Random, so Random draws repeat from run to
        // run; the constructor also clears posted events.
        GardenScene scene = new GardenScene();
        Vector3 bed = scene.flowerBed.transform.position;
        GameObject[] rocks = GardenScene.Tagged("Rock");
        Console.WriteLine($"Garden: {rocks.Length} ring objects {Span(rocks.Select(r => GardenScene.Distance(r.transform.position, bed)))} from the bed's centre, "
            + string.Join(", ", new[] { "Grass", "Buttercup", "Wheat" }.Select(tag => Plants(tag, bed))));

        // One 0.02 s frame makes Host.Frame call Start, then Update, on the loaded scripts before
        // the sky material is read.
        GardenScene.Run(GardenScene.frameTime);
        Material skyMaterial = scene.sky.GetComponent<Renderer>().material;
        Console.WriteLine($"Day cycle at {DateTime.Now:HH:mm}: {DayCicle.currentDayTime}, _Blend1 {skyMaterial.GetFloat("_Blend1"):0.000}, "
            + $"_Blend2 {skyMaterial.GetFloat("_Blend2"):0.000}, _Blend3 {skyMaterial.GetFloat("_Blend3"):0.000}, fog {RenderSettings.fogColor}");

        // Seed loads the object and awakes its components; the following frame starts them.
        GameObject seed = scene.Seed(7);
        GardenScene.Run(GardenScene.frameTime);
        Console.WriteLine($"Seed texture: {seed.GetComponent<MeshRenderer>().materials[0].GetTexture("_MainTex").name}");
        Console.WriteLine($"Sound posted as the seed spawns: {Fabric.EventManager.Instance.postedEvents.Last()}");
        Vector3 start = seed.transform.position;
        // Fifteen runs of 0.2 s, which is 10 frames each, give 3 s of heights.
        string heights = Every(0.2f, 15, () => $"{seed.transform.position.y:0.00}");
        Console.WriteLine($"Seed jump: height every 0.2 s{heights}; moved {seed.transform.position.x - start.x:0.00} along its local x");

        seed.GetComponent<GrowRoseFromSeed>().growRose = true;
        // Taken when growRose is set, and compared with the seed's position after the 4 s run
        // below.
        Vector3 planted = seed.transform.position;
        GardenScene.Run(GardenScene.frameTime);
        Transform rose = seed.transform.GetChild(0);
        // Child indices follow the layout built by GardenScene.Rose: 1 flower, 2 flower collider,
        // 4 stem.
        Console.WriteLine($"Rose from the seed: tag {rose.tag}, parent {rose.parent.gameObject.name}, stem {Texture(rose.GetChild(4))}, flower {Texture(rose.GetChild(1))}, "
            + $"RoseNumber {rose.GetChild(2).GetComponent<RoseNumber>().roseNumber}, size {rose.localScale}; roses in the scene {GardenScene.Tagged("Rose").Length}");
        // 4 s is 200 frames; once played, the clip's time grows by deltaTime times speed each
        // frame, against a length of 4.5 s.
        GardenScene.Run(4f);
        RoseAnimation roseAnimation = rose.GetComponent<RoseAnimation>();
        // The indexer gives null unless the name matches the clip's, which Rose sets to "Take
        // 001".
        AnimationState clip = rose.GetComponent<Animation>()["Take 001"];
        Console.WriteLine($"Rose animation: blossoming {roseAnimation.blossoming}, clip at {clip.time:0.00} s of 4.5 frozen at speed {clip.speed}, highlight alpha {rose.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].GetColor("_Color").a}, "
            + $"pistil bone {roseAnimation.pistilBone.transform.position}, flower collider {rose.GetChild(2).position}, stamen {rose.GetChild(3).position}; seed moved {GardenScene.Distance(seed.transform.position, planted):0.00} since planted");

        foreach (string tag in new[] { "Grass", "Wheat", "Buttercup", "Rock" })
        {
            // Tagged keeps Host.scene order, so First takes the earliest loaded object with the
            // tag.
            GameObject tapped = GardenScene.Tagged(tag).First();
            GardenScene.Tap(tapped);
            Transform moved = tapped.transform;
            // Twelve readings 0.1 s apart, 5 frames each: rocks report height and plants report
            // local y and z angles.
            string motion = Every(0.1f, 12, () => tag == "Rock" ? $"{moved.position.y:0.00}" : $"({moved.localEulerAngles.y:0},{moved.localEulerAngles.z:0.0})");
            Console.WriteLine($"Tap on {tag}: sound {Fabric.EventManager.Instance.postedEvents.Last()}; every 0.1 s "
                + (tag == "Rock" ? "height" : "(swing yaw, wind sway)") + motion);
        }

        GameObject grass = GardenScene.Tagged("Grass").First();
        Vector3 size = grass.transform.localScale;
        Vector3 place = grass.transform.position;
        grass.GetComponent<ReplaceOrDestroy>().shrink = true;
        // Six runs of 0.1 s cover 0.6 s of shrinking.
        string scales = Every(0.1f, 6, () => $"{grass.transform.localScale.x:0.00}");
        Console.WriteLine($"Shrink Grass: x scale every 0.1 s{scales} (was {size.x:0.00}); moved from {place} to {grass.transform.position}, "
            + $"{GardenScene.Distance(grass.transform.position, new Vector3(0, 0, 0)):0.00} from the bed's centre");
        rose.GetComponent<ReplaceOrDestroy>().shrink = true;
        GardenScene.Run(0.6f);
        Console.WriteLine($"Shrink Rose: scale {rose.localScale}, still in the scene {Host.scene.Contains(rose.gameObject)}");
        seed.GetComponent<ReplaceOrDestroy>().shrink = true;
        GardenScene.Run(0.3f);
        // Objects leave the scene at a frame's end together with their whole hierarchy, so a rose
        // still parented to the seed leaves with it.
        Console.WriteLine($"Shrink Seed: seed in the scene {Host.scene.Contains(seed)}, its rose in the scene {Host.scene.Contains(rose.gameObject)}");

        // PitA at x 20 and PitB at x 21 hold roses numbered 4 and 30; EmptyPit at x 25 holds none.
        GameObject pitA = scene.Pit("PitA", 20, 4);
        GameObject pitB = scene.Pit("PitB", 21, 30);
        GameObject emptyPit = scene.Pit("EmptyPit", 25, null);
        PitTrigger triggerA = pitA.GetComponent<PitTrigger>();
        // Sends OnTriggerStay to both pits, each given the other's Collider; passed as eachFrame,
        // it repeats before every frame.
        Action touch = () => GardenScene.Trigger("OnTriggerStay", pitA, pitB);
        GardenScene.Run(GardenScene.frameTime, touch);
        Console.WriteLine($"Pits touch before their roses blossom: partner {triggerA.otherPitWithRose?.name ?? "none"}, links {Links()}");
        GardenScene.Run(0.5f, touch);
        Console.WriteLine($"Pits touch with blossoming roses: PitA's partner {triggerA.otherPitWithRose.name}, its link at {triggerA.line.transform.position} (PitB at {pitB.transform.position}); "
            + $"links {Links()}, one made by each pit");
        Transform link = triggerA.line.transform;
        // Bearing is measured from above, in degrees from the x axis.
        string turns = Every(0.1f, 5, () => $"{GardenScene.Bearing(link.position, link.GetChild(0).position):0}", touch);
        Console.WriteLine($"Link: its child's angle round the link every 0.1 s{turns} (400 degrees a second)");

        // The press reaches PitA now, but the release only comes later, so the five gap readings
        // are taken with the button held.
        GardenScene.Tap(pitA);
        string gaps = Every(0.1f, 5, () => $"{GardenScene.Distance(pitA.transform.position, pitB.transform.position):0.000}", touch);
        // GetMouseButtonUp(0) is true for the next frame only, since Host.Frame clears the flag at
        // its end.
        Host.ReleaseMouse();
        GardenScene.Run(0.5f, touch);
        Console.WriteLine($"Press on PitA: distance to PitB every 0.1 s{gaps}; 0.5 s after the release {GardenScene.Distance(pitA.transform.position, pitB.transform.position):0.000}; "
            + $"the link still at PitB {GardenScene.Distance(triggerA.line.transform.position, pitB.transform.position):0.000} away");
        GardenScene.Trigger("OnTriggerExit", pitA, pitB);
        GardenScene.Run(GardenScene.frameTime);
        Console.WriteLine($"Pits part: links {Links()}, PitA paired {triggerA.triggeredPitWithRose}");
        // Ten frames in which only EmptyPit and PitB touch.
        GardenScene.Run(0.2f, () => GardenScene.Trigger("OnTriggerStay", emptyPit, pitB));
        Console.WriteLine($"Pit without a rose touches PitB: its partner {emptyPit.GetComponent<PitTrigger>().otherPitWithRose?.name ?? "none"}, links {Links()}");
    }

    /// <summary>
    /// Runs the given seconds of frames the given times, reading after each run.
    /// </summary>
    private static string Every(float seconds, int times, Func<string> reading, Action eachFrame = null)
    {
        string readings = "";
        for (int step = 0; step < times; step++)
        {
            // Run rounds seconds over frameTime, so 0.1 s gives 5 frames.
            GardenScene.Run(seconds, eachFrame);
            // Each reading is prefixed by a space, so callers append the result straight after a
            // label.
            readings += " " + reading();
        }
        return readings;
    }

    private static int Links()
    {
        // The link prefab itself is never loaded, so only objects in the scene named exactly
        // "Link" count.
        return Host.scene.Count(g => g.name == "Link");
    }

    private static string Texture(Transform part)
    {
        return part.GetComponent<SkinnedMeshRenderer>().material.GetTexture("_MainTex").name;
    }

    private static string Plants(string tag, Vector3 bed)
    {
        GameObject[] plants = GardenScene.Tagged(tag);
        // Only the bed's height is zeroed, so each distance still includes the plant's own height.
        Vector3 flat = new Vector3(bed.x, 0, bed.z);
        return $"{plants.Length} {tag} at y {Span(plants.Select(p => p.transform.position.y))} and {Span(plants.Select(p => GardenScene.Distance(p.transform.position, flat)))} from the centre";
    }

    private static string Span(System.Collections.Generic.IEnumerable<float> values)
    {
        // Min and Max throw on an empty sequence, so every tag must have at least one object.
        return $"{values.Min():0.00} to {values.Max():0.00}";
    }
}
