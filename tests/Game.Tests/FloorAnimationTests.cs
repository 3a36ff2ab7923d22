/*
 * Checks that a floor animation component, added to an object whose renderer holds a shared
 * material, walks two offset vectors on the renderer's own material through a six-row table, one
 * row per half-second frame, then wraps back to the first row, while the shared material stays at
 * zero.
 */
using UnityEngine;
using Xunit;

// The engine state is static, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FloorAnimationTests
{
    [Fact]
    public void SixStepsMoveTheFloorsOwnMaterialEverySpeedSeconds()
    {
        Engine.Reset();
        Material shared = new Material("Floor");
        GameObject floor = new GameObject("Floor");
        floor.AddComponent<MeshRenderer>().sharedMaterial = shared;
        floor.AddComponent<FloorAnimation>();
        Material own = floor.GetComponent<MeshRenderer>().material;

        // Each row is floor x, floor y, emission x, emission y after that frame; the outer loop's
        // second pass checks that row six is followed by row one again.
        float[,] steps = { { 0, 0, 0, 0 }, { 0.1f, 0, 0, 0.1f }, { 0.2f, 0, 0, 0.2f }, { 0, 0, 0.2f, 0.3f }, { 0.1f, 0, 0.1f, 0.4f }, { 0.2f, 0, 0, 0.5f } };
        for (int cycle = 0; cycle < 2; cycle++)
        {
            for (int i = 0; i < 6; i++)
            {
                Engine.Frame(0.5f);
                Assert.Equal(new Vector2(steps[i, 0], steps[i, 1]), own.GetVector("_Floor_Offset"));
                Assert.Equal(new Vector2(steps[i, 2], steps[i, 3]), own.GetVector("_Emission_Offset"));
            }
        }
        Assert.NotSame(shared, own);
        Assert.Equal(new Vector2(0, 0), shared.GetVector("_Floor_Offset"));
        Assert.Equal(new Vector2(0, 0), shared.GetVector("_Emission_Offset"));
    }
}
