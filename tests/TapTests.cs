/*
 * Taps scene objects through GardenScene and checks the motion and sounds that follow, then sets
 * the shrink flag on ReplaceOrDestroy directly and checks what remains. The expected end differs
 * by tag: grass is replaced elsewhere at full size, a pit leaves the scene and a rock stays at
 * zero scale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Taps: plants wobble and rocks bounce with their sounds; tapped things shrink and are
/// replaced, destroyed or left at zero.
/// </summary>
public class TapTests
{
    [Fact]
    public void TapSwingsPlantsAndBouncesRocksWithTheirSounds()
    {
        new GardenScene();
        Transform plant = GardenScene.Tagged("Grass").First(g => g.transform.localEulerAngles.y > 10).transform;
        Transform rock = GardenScene.Tagged("Rock").First().transform;
        Vector3 plantPlace = plant.position;
        float restYaw = plant.localEulerAngles.y;
        float restHeight = rock.position.y;
        Quaternion rockTurn = rock.rotation;
        // Untapped, the plant keeps its yaw; its z angle is recorded to show later that swaying
        // continues.
        GardenScene.Run(0.1f);
        Assert.Equal(restYaw, plant.localEulerAngles.y, 1);
        float sway = plant.localEulerAngles.z;

        GardenScene.Tap(plant.gameObject);
        GardenScene.Tap(rock.gameObject);
        GardenScene.Tap(GardenScene.Tagged("Wheat").First());
        GardenScene.Tap(GardenScene.Tagged("Buttercup").First());
        Assert.Equal(new[] { "Audio/Grass", "Audio/Rock", "Audio/Wheat", "Audio/Buttercup" }, Fabric.EventManager.Instance.postedEvents);

        // A tap turns the plant about y without moving it and moves the rock up or down without
        // turning it.
        GardenScene.Run(0.1f);
        Assert.NotEqual(restYaw, plant.localEulerAngles.y, 0);
        Assert.NotEqual(restHeight, rock.position.y, 1);
        Assert.Equal(rockTurn, rock.rotation);
        Assert.Equal(0f, GardenScene.Distance(plant.position, plantPlace));

        // Four seconds later the plant's yaw and the rock's height are back at rest.
        GardenScene.Run(4f);
        Assert.Equal(restYaw, plant.localEulerAngles.y, 1);
        Assert.NotEqual(sway, plant.localEulerAngles.z, 1);
        Assert.Equal(restHeight, rock.position.y, 2);
    }

    [Theory]
    [InlineData("Grass")]
    [InlineData("Pit")]
    [InlineData("Rock")]
    public void ShrinkReplacesPlantsDestroysPitsAndLeavesOthersAtZero(string tag)
    {
        GardenScene scene = new GardenScene();
        Transform tapped = tag == "Pit" ? scene.Pit("Pit", 0, null).transform : GardenScene.Tagged(tag).First().transform;
        // One frame runs first so the size is read after the scene has updated once.
        GardenScene.Run(GardenScene.frameTime);
        Vector3 size = tapped.localScale;
        Vector3 place = tapped.position;
        tapped.GetComponent<ReplaceOrDestroy>().shrink = true;
        GardenScene.Run(0.1f);
        Assert.InRange(tapped.localScale.x, 0f, size.x * 0.7f);
        GardenScene.Run(0.5f);

        Assert.Equal(tag != "Pit", Host.scene.Contains(tapped.gameObject));
        if (tag == "Grass")
        {
            Assert.Equal(size.x, tapped.localScale.x);
            Assert.Equal(size.y, tapped.localScale.y);
            // The grass keeps its size but stands somewhere else on the ground, within 5 units of
            // the world origin.
            Assert.NotEqual(0f, GardenScene.Distance(tapped.position, place));
            Assert.Equal(0f, tapped.position.y);
            Assert.InRange(GardenScene.Distance(tapped.position, Vector3.zero), 0f, 5f);
        }
        if (tag == "Rock")
        {
            Assert.Equal(0f, GardenScene.Distance(tapped.localScale, Vector3.zero));
        }
    }
}
