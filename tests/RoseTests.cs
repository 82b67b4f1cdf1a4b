/*
 * Creates seeds through GardenScene and checks, frame by frame, the texture each takes, the rose a
 * planted seed grows, how that rose's animation runs and stops, and the seed's jump out of the
 * ground. Behaviour is switched on or off by setting the public flags jump and growRose on the
 * seed's components directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Seeds and roses: the seed texture, the rose grown from a planted seed, its
/// animation and the seed's jump.
/// </summary>
public class RoseTests
{
    [Theory]
    [InlineData(7, "seed7")]
    [InlineData(43, null)]
    public void SeedTakesTheTextureOfItsNumber(int seedNumber, string texture)
    {
        GameObject seed = new GardenScene().Seed(seedNumber);
        GardenScene.Run(GardenScene.frameTime);
        // Seed 43 takes no texture, so the name read through the null-conditional is null.
        Assert.Equal(texture, seed.GetComponent<MeshRenderer>().materials[0].GetTexture("_MainTex")?.name);
    }

    /// <summary>
    /// Seeds 15 and 16 sit on either side of a size group's edge; their scale ranges overlap only
    /// between 0.4 and 0.5.
    /// </summary>
    [Theory]
    [InlineData(15, 0.3f, 0.5f)]
    [InlineData(16, 0.4f, 0.6f)]
    [InlineData(31, 0.6f, 0.7f)]
    public void PlantedSeedGrowsOneRoseSizedByItsGroup(int seedNumber, float smallest, float largest)
    {
        GameObject seed = new GardenScene().Seed(seedNumber);
        // Jumping is switched off so only the growth runs during these frames.
        seed.GetComponent<SeedJump>().jump = false;
        seed.GetComponent<GrowRoseFromSeed>().growRose = true;
        GardenScene.Run(3 * GardenScene.frameTime);

        Transform rose = Assert.Single(GardenScene.Tagged("Rose")).transform;
        Assert.Same(seed.transform, rose.parent);
        Assert.Equal(0f, GardenScene.Distance(rose.position, seed.transform.position), 4);
        // The rose's children are read by index: 4 carries the stem texture, 1 the flower texture
        // and 2 the RoseNumber.
        Assert.Equal("stem" + seedNumber, rose.GetChild(4).GetComponent<SkinnedMeshRenderer>().material.GetTexture("_MainTex").name);
        Assert.Equal("flower" + seedNumber, rose.GetChild(1).GetComponent<SkinnedMeshRenderer>().material.GetTexture("_MainTex").name);
        Assert.Equal(seedNumber, rose.GetChild(2).GetComponent<RoseNumber>().roseNumber);
        Assert.All(new[] { rose.localScale.x, rose.localScale.y, rose.localScale.z }, s => Assert.InRange(s, smallest, largest));
    }

    [Fact]
    public void RoseBlossomsAndFreezesAtItsLastWholeSecond()
    {
        GameObject seed = new GardenScene().Seed(3);
        seed.GetComponent<GrowRoseFromSeed>().growRose = true;
        GardenScene.Run(2 * GardenScene.frameTime);
        Transform rose = seed.transform.GetChild(0);
        RoseAnimation animation = rose.GetComponent<RoseAnimation>();
        AnimationState clip = rose.GetComponent<Animation>()["Take 001"];
        // Two frames in, the rose is not yet blossoming and the second material of flower and stem
        // is fully transparent.
        Assert.False(animation.blossoming);
        Assert.InRange(clip.speed, 1f, 2f);
        Assert.Equal(0f, rose.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].GetColor("_Color").a);
        Assert.Equal(0f, rose.GetChild(4).GetComponent<SkinnedMeshRenderer>().materials[1].GetColor("_Color").a);

        GardenScene.Run(0.2f);
        Assert.True(animation.blossoming);
        GardenScene.Run(4f);
        // After about 4.2 seconds the clip is expected to stop at second 4, at most 0.1 past it,
        // and stay there.
        float frozenAt = clip.time;
        GardenScene.Run(0.5f);
        Assert.Equal(0f, clip.speed);
        Assert.Equal(frozenAt, clip.time);
        Assert.InRange(frozenAt, 4f, 4.1f);
        Transform pistil = animation.pistilBone.transform;
        // Children 2 and 3 are pinned to the pistil bone's position and yaw.
        foreach (Transform pinned in new[] { rose.GetChild(2), rose.GetChild(3) })
        {
            Assert.Equal(0f, GardenScene.Distance(pinned.position, pistil.position), 4);
            Assert.Equal(pistil.rotation.eulerAngles.y, pinned.rotation.eulerAngles.y, 2);
        }
    }

    [Fact]
    public void SeedJumpsOutWithItsSoundAndRestsUntilPlanted()
    {
        GameObject seed = new GardenScene().Seed(0);
        GardenScene.Run(0.4f);
        Assert.Equal("Audio/SpawnSeedFromGround", Assert.Single(Fabric.EventManager.Instance.postedEvents));
        Assert.InRange(seed.transform.position.y, 3f, 5f);

        GardenScene.Run(3f);
        Vector3 rest = seed.transform.position;
        Assert.InRange(rest.y, 0.05f, 0.5f);
        Assert.InRange(rest.x, 1.9f, 4f);
        Assert.Equal(0f, rest.z, 4);

        seed.GetComponent<GrowRoseFromSeed>().growRose = true;
        // After planting, the seed is lifted to y = 2 and must stay there, so it no longer falls
        // or jumps.
        seed.transform.position = new Vector3(rest.x, 2, rest.z);
        GardenScene.Run(0.5f);
        Assert.Equal(2f, seed.transform.position.y);
    }
}
