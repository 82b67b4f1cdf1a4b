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
        GardenScene scene = new GardenScene();
        Vector3 bed = scene.flowerBed.transform.position;
        GameObject[] rocks = GardenScene.Tagged("Rock");
        Console.WriteLine($"J1 garden: {rocks.Length} ring objects {Span(rocks.Select(r => GardenScene.Distance(r.transform.position, bed)))} from the bed's centre, "
            + string.Join(", ", new[] { "Grass", "Buttercup", "Wheat" }.Select(tag => Plants(tag, bed))));

        GardenScene.Run(GardenScene.frameTime);
        Material skyMaterial = scene.sky.GetComponent<Renderer>().material;
        Console.WriteLine($"J2 day cycle at {DateTime.Now:HH:mm}: {DayCicle.currentDayTime}, _Blend1 {skyMaterial.GetFloat("_Blend1"):0.000}, "
            + $"_Blend2 {skyMaterial.GetFloat("_Blend2"):0.000}, _Blend3 {skyMaterial.GetFloat("_Blend3"):0.000}, fog {RenderSettings.fogColor}");
    }

    private static string Plants(string tag, Vector3 bed)
    {
        GameObject[] plants = GardenScene.Tagged(tag);
        Vector3 flat = new Vector3(bed.x, 0, bed.z);
        return $"{plants.Length} {tag} at y {Span(plants.Select(p => p.transform.position.y))} and {Span(plants.Select(p => GardenScene.Distance(p.transform.position, flat)))} from the centre";
    }

    private static string Span(System.Collections.Generic.IEnumerable<float> values)
    {
        return $"{values.Min():0.00} to {values.Max():0.00}";
    }
}
