using UnityEngine;
using Xunit;

// The engine state is static, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FloorAnimationTests
{
    [Fact]
    public void OneSecondAtHalfSpeedMovesTheFloorsOwnMaterial()
    {
        Engine.Reset();
        Material shared = new Material("Floor");
        GameObject floor = new GameObject("Floor");
        floor.AddComponent<MeshRenderer>().sharedMaterial = shared;
        floor.AddComponent<FloorAnimation>();

        Engine.Frame(0.5f);
        Engine.Frame(0.5f);

        Material own = floor.GetComponent<MeshRenderer>().material;
        Assert.Equal(new Vector2(0.1f, 0), own.GetVector("_Floor_Offset"));
        Assert.Equal(new Vector2(0, 0.1f), own.GetVector("_Emission_Offset"));
        Assert.Equal(new Vector2(0, 0), shared.GetVector("_Floor_Offset"));
        Assert.NotSame(shared, own);
    }
}
