/*
 * Drives two pits through GardenScene's trigger, tap and release helpers and checks their pairing,
 * the links it creates, dragging while pressed and parting on exit. Pairing is judged by
 * PitTrigger's fields and by counting Link objects in the scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Pits with blossoming roses pair, drag and part; their link follows and spins.
/// </summary>
public class PitTests
{
    /// <summary>
    /// Counts scene objects named Link; one pairing is expected to add two.
    /// </summary>
    private static int Links() => Host.scene.Count(g => g.name == "Link");

    [Fact]
    public void PitsWithBlossomingRosesPairOnceDragWhilePressedAndPart()
    {
        GardenScene scene = new GardenScene();
        GameObject pitA = scene.Pit("PitA", 20, 4);
        GameObject pitB = scene.Pit("PitB", 21, 30);
        PitTrigger triggerA = pitA.GetComponent<PitTrigger>();
        Action touch = () => GardenScene.Trigger("OnTriggerStay", pitA, pitB);
        Func<float> gap = () => GardenScene.Distance(pitA.transform.position, pitB.transform.position);

        // One frame of contact is not enough to pair; a full second of contact is.
        GardenScene.Run(GardenScene.frameTime, touch);
        Assert.Null(triggerA.otherPitWithRose);
        Assert.Equal(0, Links());

        GardenScene.Run(1f, touch);
        Assert.Same(pitB, triggerA.otherPitWithRose);
        Assert.True(triggerA.triggeredPitWithRose);
        Assert.Equal(0f, GardenScene.Distance(triggerA.line.transform.position, pitB.transform.position));
        Assert.Equal(2, Links());
        Assert.Equal(1f, gap());

        // While the tap is held, pitA stays at x = 20 and the gap shrinks from 1 to between 0.3
        // and 0.5, so pitB is drawn toward it; after release the gap stops changing.
        GardenScene.Tap(pitA);
        GardenScene.Run(0.5f, touch);
        Assert.InRange(gap(), 0.3f, 0.5f);
        Assert.Equal(20f, pitA.transform.position.x);
        Host.ReleaseMouse();
        GardenScene.Run(GardenScene.frameTime, touch);
        float released = gap();
        GardenScene.Run(0.5f, touch);
        Assert.Equal(released, gap());

        // Once the pits part, the links go and a tap no longer moves either pit.
        GardenScene.Trigger("OnTriggerExit", pitA, pitB);
        GardenScene.Run(GardenScene.frameTime);
        Assert.Equal(0, Links());
        Assert.False(triggerA.triggeredPitWithRose);
        float parted = gap();
        GardenScene.Tap(pitA);
        GardenScene.Run(0.5f);
        Assert.Equal(parted, gap());
    }

    [Fact]
    public void PitWithoutRoseDoesNotPair()
    {
        GardenScene scene = new GardenScene();
        GameObject pit = scene.Pit("PitA", 20, 4);
        GameObject emptyPit = scene.Pit("EmptyPit", 21, null);
        GardenScene.Run(1f, () => GardenScene.Trigger("OnTriggerStay", pit, emptyPit));
        Assert.Null(pit.GetComponent<PitTrigger>().otherPitWithRose);
        Assert.Null(emptyPit.GetComponent<PitTrigger>().otherPitWithRose);
        Assert.Equal(0, Links());
    }

    [Fact]
    public void LinkFollowsItsPitAndSpinsItsChild()
    {
        GardenScene scene = new GardenScene();
        GameObject pitA = scene.Pit("PitA", 20, 4);
        GameObject pitB = scene.Pit("PitB", 21, 30);
        GardenScene.Run(1f, () => GardenScene.Trigger("OnTriggerStay", pitA, pitB));
        Transform link = pitA.GetComponent<PitTrigger>().line.transform;
        Func<float> angle = () => GardenScene.Bearing(link.position, link.GetChild(0).position);

        pitB.transform.position = new Vector3(22, 0, 3);
        float before = angle();
        GardenScene.Run(GardenScene.frameTime);
        Assert.Equal(0f, GardenScene.Distance(link.position, pitB.transform.position));
        Assert.Equal(1f, GardenScene.Distance(link.GetChild(0).position, link.position), 4);
        // Wraps the change in bearing into -180..180 before comparing, so a step across 0 degrees
        // counts correctly: a raw change of 350 gives (890 % 360) - 180 = -10.
        Assert.Equal(-400 * GardenScene.frameTime, (angle() - before + 540) % 360 - 180, 3);
    }
}
