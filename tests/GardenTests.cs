/*
 * Builds a fresh GardenScene in each test and checks where the rocks and plants stand, how the day
 * cycle reads the clock and sets sky blends and fog, and which sound events are posted. The
 * day-cycle tests steer the local clock by setting TZ and clearing the time-zone cache. Each of
 * them restores the starting zone in a finally block, because the process clock is shared by every
 * test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The garden, the day cycle and the sounds.
/// </summary>
public class GardenTests
{
    /// <summary>
    /// Read once when the class loads; if TZ was unset this is null, and setting TZ back to null
    /// removes the variable again.
    /// </summary>
    private static readonly string startZone = Environment.GetEnvironmentVariable("TZ");

    [Fact]
    public void GardenPlantsTheRingAndTheBed()
    {
        GardenScene scene = new GardenScene();
        Vector3 centre = scene.flowerBed.transform.position;

        GameObject[] ring = GardenScene.Tagged("Rock");
        Assert.Equal(50, ring.Length);
        foreach (Transform rock in ring.Select(r => r.transform))
        {
            Assert.Equal(5f, GardenScene.Distance(rock.position, centre), 3);
            Assert.InRange(rock.localScale.x, 0.1f, 0.6f);
            Assert.Equal(rock.localScale.x, rock.localScale.z);
            Vector3 facing = rock.rotation * Vector3.forward;
            // Stepping 5 units along the rock's forward axis reaches the centre only if the rock
            // faces inward.
            Assert.Equal(0f, GardenScene.Distance(rock.position + facing * 5, centre), 3);
        }

        Assert.Equal(new[] { 22, 8, 15 }, new[] { "Grass", "Buttercup", "Wheat" }.Select(t => GardenScene.Tagged(t).Length));
        foreach (Transform plant in new[] { "Grass", "Buttercup", "Wheat" }.SelectMany(GardenScene.Tagged).Select(p => p.transform))
        {
            Assert.Equal(0f, plant.position.y);
            // Plants stand on the ground, so the distance is taken to the centre dropped to y = 0.
            Assert.InRange(GardenScene.Distance(plant.position, new Vector3(centre.x, 0, centre.z)), 0f, 5f);
            Assert.Equal(0f, plant.localEulerAngles.x, 3);
            Assert.Equal(0f, plant.localEulerAngles.z, 3);
            Assert.All(new[] { plant.localScale.x, plant.localScale.y, plant.localScale.z }, s => Assert.InRange(s, 1f, 2f));
        }
    }

    [Fact]
    public void DayCycleReadsHourAndMinuteOfTheSameMoment()
    {
        try
        {
            UseZone("Etc/UTC");
            // The scene starts under UTC and the zone changes afterwards, so the minute checked is
            // the one read during Run in the new zone.
            GardenScene scene = new GardenScene();
            // A zone 5:45 ahead: the minute changes along with the hour.
            UseZone("Asia/Kathmandu");
            float before = MinuteOfDay();
            GardenScene.Run(GardenScene.frameTime);
            // A minute boundary may pass during Run, so either reading is accepted; an hour and a
            // minute taken in different zones would match neither.
            Assert.Contains(scene.sky.GetComponent<DayCicle>().currentMinute, new[] { before, MinuteOfDay() });
        }
        finally
        {
            UseZone(startZone);
        }
    }

    // Each blend is expected as start + slope * ramp, the ramp being the window's progress.
    [Theory]
    [InlineData(2, DayCicle.DayTime.midnight, 0, 0, 0, 0, 0, 0, 0, 0, 0)]
    [InlineData(6, DayCicle.DayTime.midnight, 5, 0, 1, 0, 0, 0, 0, 0, 1)]
    [InlineData(8, DayCicle.DayTime.morning, 0, 1, 0, 0, 0, 0, 0, 1, 1)]
    [InlineData(11, DayCicle.DayTime.morning, 10, 1, 0, 0, 1, 0, 0, 1, 2)]
    [InlineData(13, DayCicle.DayTime.day, 0, 0, 0, 1, 0, 0, 0, 2, 2)]
    [InlineData(16, DayCicle.DayTime.day, 15, 0, 0, 1, 0, 0, 1, 2, 3)]
    [InlineData(18, DayCicle.DayTime.afternoon, 0, 0, 0, 0, 0, 1, 0, 3, 3)]
    [InlineData(21, DayCicle.DayTime.afternoon, 20, 0, 0, 0, 0, 1, -1, 3, 0)]
    [InlineData(23, DayCicle.DayTime.midnight, 0, 0, 0, 0, 0, 0, 0, 0, 0)]
    public void DayCycleSetsSkyAndFogForEachWindow(int hour, DayCicle.DayTime dayTime, int rampStartHour,
        float blend1, float slope1, float blend2, float slope2, float blend3, float slope3, int fogFrom, int fogTo)
    {
        try
        {
            // Picks an offset in -12..11 that makes the local hour equal the row's hour: for hour
            // 6 at 20:xx UTC, (6 - 20) % 24 = -14, +36 = 22, % 24 = 22, -12 = 10.
            int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 36) % 24 - 12;
            // Etc zone names invert the sign, so Etc/GMT-10 is ten hours ahead of UTC and turns
            // 20:xx into 06:xx.
            UseZone(offset >= 0 ? $"Etc/GMT-{offset}" : $"Etc/GMT+{-offset}");
            GardenScene scene = new GardenScene();
            GardenScene.Run(GardenScene.frameTime);

            DayCicle sky = scene.sky.GetComponent<DayCicle>();
            Assert.Equal(hour, sky.currentHour);
            float minute = sky.currentMinute - rampStartHour * 60;
            // The ramp spreads over 120 minutes from rampStartHour; rows with rampStartHour 0
            // expect none. At 06:30 the minute of day is 390, minute is 90 and ramp is (89 +
            // frameTime) / 120.
            float ramp = rampStartHour == 0 ? 0 : (minute - 1 + GardenScene.frameTime) / 120;
            Material material = scene.sky.GetComponent<Renderer>().material;
            Assert.Equal(dayTime, DayCicle.currentDayTime);
            // For row 6 this expects _Blend1 = ramp while _Blend2 and _Blend3 stay 0.
            Assert.Equal(blend1 + slope1 * ramp, material.GetFloat("_Blend1"), 1e-4f);
            Assert.Equal(blend2 + slope2 * ramp, material.GetFloat("_Blend2"), 1e-4f);
            Assert.Equal(blend3 + slope3 * ramp, material.GetFloat("_Blend3"), 1e-4f);
            Color[] fog = { sky.fogMidnight, sky.fogMorning, sky.fogDay, sky.fogAfternoon };
            // fogFrom and fogTo index this array, so row 21 fades from the afternoon fog back to
            // the midnight fog.
            Color expected = Color.Lerp(fog[fogFrom], fog[fogTo], ramp);
            Assert.Equal(expected.r, RenderSettings.fogColor.r, 1e-4f);
            Assert.Equal(expected.g, RenderSettings.fogColor.g, 1e-4f);
            Assert.Equal(expected.b, RenderSettings.fogColor.b, 1e-4f);
        }
        finally
        {
            UseZone(startZone);
        }
    }

    [Fact]
    public void EachSoundPostsItsOwnEvent()
    {
        FabricCommunicatorAudio audio = new GardenScene().audioScripts.GetComponent<FabricCommunicatorAudio>();
        audio.PlayAudioSpawnSeedFromGround();
        audio.PlayAudioGrass();
        audio.PlayAudioWheat();
        audio.PlayAudioButtercup();
        audio.PlayAudioRock();
        Assert.Equal(new[] { "Audio/SpawnSeedFromGround", "Audio/Grass", "Audio/Wheat", "Audio/Buttercup", "Audio/Rock" },
            Fabric.EventManager.Instance.postedEvents);
    }

    private static void UseZone(string zone)
    {
        Environment.SetEnvironmentVariable("TZ", zone);
        // Clearing the cache makes TimeZoneInfo.Local, and with it DateTime.Now, pick up the new
        // TZ.
        TimeZoneInfo.ClearCachedData();
    }

    private static float MinuteOfDay()
    {
        // Minutes since local midnight, the unit currentMinute is compared in: 06:30 gives 390.
        return DateTime.Now.Hour * 60 + DateTime.Now.Minute;
    }
}
