using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins on a reset scene with fresh
    /// output.
    /// </summary>
    public ScriptTests()
    {
        Engine.Reset();
        Engine.Output = new StringWriter();
    }

    static void Wait(float seconds)
    {
        // The wait is rounded to whole frames of Engine.FrameTime, so it runs as close to the
        // asked time as the frame length allows.
        for (int i = 0; i < System.Math.Round(seconds / Engine.FrameTime); i++) Engine.Frame();
    }

    [Fact]
    public void LoopRotateTurnsDestAboutYAndOthersAboutZ()
    {
        var dest = new GameObject("dest");
        dest.AddComponent<LoopRotate>();
        var sign = new GameObject("spinner");
        sign.AddComponent<LoopRotate>();
        Wait(1);
        // dest: 8 degrees a second about y; the other: 100 a second toward -1080 about z.
        Assert.Equal(8, dest.transform.eulerAngles.y, 1);
        Assert.Equal(0, dest.transform.eulerAngles.z, 1);
        // The spinner's -100 after one second reads as 260 because eulerAngles gives 0 to 360.
        Assert.Equal(260, sign.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void BikeTyresSpinOnlyWhenTheBikeMoves()
    {
        var bike = new GameObject("Bike");
        var body = bike.AddComponent<Rigidbody>();
        bike.AddComponent<BikeControl>();
        var tyre = new GameObject("tyre");
        tyre.transform.parent = bike.transform;
        tyre.AddComponent<rotBikeTyres>();
        Wait(0.5f);
        Assert.Equal(0, tyre.transform.localEulerAngles.x);
        body.velocity = new Vector3(0, 0, 1);
        Wait(0.5f);
        // Half a second at speed 1 turns the tyre 200 degrees, while a resting bike leaves it at
        // 0.
        Assert.Equal(200, tyre.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void MaterialFadesInEachTimeTheObjectIsEnabled()
    {
        var ghost = new GameObject("ghost");
        var material = ghost.AddComponent<MeshRenderer>().materials[0];
        ghost.AddComponent<setMaterialTransparent>();
        // Adding the script drops alpha to 0 and the queue to 3000. After 1.6 s alpha is full and
        // the queue is back at -1, and re-enabling the object starts over.
        Assert.Equal(0, material.color.a);
        Assert.Equal(3000, material.renderQueue);
        Wait(1);
        Assert.Equal(0.5f, material.color.a, 1);
        Wait(0.6f);
        Assert.Equal(1, material.color.a);
        Assert.Equal(-1, material.renderQueue);
        ghost.SetActive(false);
        ghost.SetActive(true);
        Assert.Equal(0, material.color.a);
        Assert.Equal(3000, material.renderQueue);
    }
}
