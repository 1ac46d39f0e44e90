/*
 * Checks the rules behind the flows in JobTests one case at a time: when checkpoints and the
 * finish count, how levels pick vehicles and rival pace, and where checkpoint swaps place bodies.
 * It also covers how a crash meets pause, and where the pickers and back keys stop.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, related cases together.</summary>
public class RuleTests : PlayerTest
{
    [Fact]
    public void FinishCountsOnlyAfterEveryCheckpointAndOnlyOnce()
    {
        Race();
        // With only p1_1 done, reaching the finish is a loss and marks a crash; a second touch
        // logs nothing new and gameWin never sets.
        Run("touch p1_1 QuadBikeCollider");
        Assert.Contains("GAmeOver", Run("touch PakingPoint TankCollider"));
        Assert.True(Script<trackGameObjects>("Track").crashed);
        Assert.DoesNotContain("GAmeOver", Run("touch PakingPoint TankCollider"));
        Assert.False(Script<collisionDetector>("PakingPoint").gameWin);
    }

    [Fact]
    public void LevelEightWinShowsCongratsAndLeavesProgressAlone()
    {
        // Level 8 starts on the bike; winning it brings Congrats to y 0 while LevelComplete stays
        // at 20, and Level stays at 1.
        Race(8);
        Assert.True(Find("Bike").activeSelf);
        Run("touch p8_1 BikeCollider", "touch p8_2 BikeCollider", "wait 0.1", "touch PakingPoint BikeCollider", "wait 6.2");
        Assert.Equal(0, Find("Congrats").transform.localPosition.y, 2);
        Assert.Equal(20, Find("LevelComplete").transform.localPosition.y, 2);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LevelsChooseTheVehiclesAndTheRivalsPace()
    {
        // Level 4 puts both player and rival on bikes with the camera 6 behind. Three presses of
        // next reach level 7, where after 7 s the rival moves at 10, and 18 s later it has looped
        // back below z 140.
        Race(4);
        Assert.True(Find("Bike").activeSelf);
        Assert.True(Find("BikeAI").activeSelf);
        Assert.Equal(6, Script<UnityStandardAssets.Utility.SmoothFollow>("rccCam").distance);
        for (int level = 5; level <= 7; level++) Run("press LevelComplete/next", "wait 0.2");
        Run("wait 7");
        Assert.Equal(10, Script<SWS.splineMove>("enemyAI").speed);
        Run("wait 18");
        Assert.True(Find("enemyAI").transform.position.z < 140, "the rival loops back from the path's end");
    }

    [Fact]
    public void CheckpointsCountOnceAndOnlyForThePlayer()
    {
        Race();
        // Rival touches leave the counter at 0; each player checkpoint counts once, and a repeat
        // touch finds the checkpoint already switched off.
        Run("touch p1_1 TankRig", "touch p1_1 QuadBikeAI");
        Assert.Equal(0, GameManager.Instance.checkPointCounter);
        Run("touch p1_1 QuadBikeCollider", "touch p1_2 TankCollider");
        Assert.True(Find("Tank").activeSelf);
        Assert.Equal(2, GameManager.Instance.checkPointCounter);
        Assert.Contains("p1_2 is inactive", Run("touch p1_2 TankCollider"));
    }

    [Fact]
    public void BikeCheckpointsRaiseTheCameraAndSwapTheTyres()
    {
        Race();
        // The BikeCam checkpoint pulls the camera back to 8 and shows the repose button; BikeTire
        // hides the front tyre mesh and shows the floating rear tyre.
        Run("touch p1_1 QuadBikeCollider", "touch p1_2 TankCollider", "touch BikeCam TankCollider", "wait 1.1");
        Assert.Equal(8, Script<UnityStandardAssets.Utility.SmoothFollow>("rccCam").distance);
        Assert.True(Find("bikeReposeButton").activeSelf);
        Run("touch BikeTire BikeCollider");
        Assert.False(Script<MeshRenderer>("BikeTyreFront").enabled);
        Assert.True(Find("FloatingTyreRear").activeSelf);
        // Two presses of repose leave the bike at local y 3, checked to whole units.
        Run("press bikeReposeButton", "press bikeReposeButton");
        Assert.Equal(3, Find("Bike").transform.localPosition.y, 0);
    }

    [Fact]
    public void AirAndTruckCheckpointsPlaceTheirBodiesAndPointTheArrow()
    {
        Race(2);
        // On level 2 the plane checkpoint sets the throttle to full and points the arrow at p2_2,
        // at yaw 315.
        Run("drive QuadBike 10", "wait 1", "touch p2_1 QuadBikeCollider", "wait 0.1");
        Assert.Equal(1, Script<UnityStandardAssets.CrossPlatformInput.InputAxisScrollbar>("planeThrotle").axisValue);
        Assert.Same(Find("p2_2"), Script<ArrowLookAt>("arrow").obj);
        Assert.Equal(315, Find("arrow").transform.eulerAngles.y, 0);
        // Each later checkpoint puts the next body where the last one was: the helicopter at y 10,
        // then the monster truck on the helicopter. At p2_4 the wheels are parented to the monster
        // body and the quad bike takes its place, completing all checkpoints.
        Run("touch p2_2 PlaneCollider");
        Assert.Equal(10, Find("HelicopterBody").transform.position.y, 0);
        Assert.True(Find("heliTilt").activeSelf);
        Run("touch MonsterTruckReset HelicopterCollider");
        Assert.Equal(Find("HelicopterBody").transform.position.ToString(), Find("MonsterBody").transform.position.ToString());
        Run("touch p2_4 TruckCollider");
        Assert.Same(Find("MonsterBody").transform, Find("MonsterWheels").transform.parent);
        Assert.Equal(Find("MonsterBody").transform.position.ToString(), Find("QuadBike").transform.position.ToString());
        Assert.True(GameManager.Instance.allCheckPoints);
    }

    [Fact]
    public void RivalBikeTyreCheckpointsSwapItsTyres()
    {
        Race(2);
        // The rival's tyre checkpoints swap between its normal and floating front tyres and back.
        Run("touch Level2/BikeTire QuadBikeAI");
        Assert.True(Find("BikeAI").activeSelf);
        Assert.False(Find("EnemyTyreFront").activeSelf);
        Assert.True(Find("EnemyFloatingTyreFront").activeSelf);
        Run("touch Tire BikeAI");
        Assert.True(Find("EnemyTyreFront").activeSelf);
        Assert.False(Find("EnemyFloatingTyreFront").activeSelf);
    }

    [Fact]
    public void CrashWhilePausedEndsTheRaceAndResumeStaysFrozen()
    {
        Race();
        // A crash during pause still shows Crashed with time at 0, and a later Resume and pause
        // restart neither time nor the race canvas.
        Run("press pause", "wait 0.6", "touch water QuadBikeCollider", "wait 1.1");
        Assert.Equal(0, Find("Crashed").transform.localPosition.y, 2);
        Assert.Equal(0, Time.timeScale);
        Run("press Resume", "press pause", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("rccCanvas").activeSelf);
    }

    [Fact]
    public void EscapeAndBackLeadToTheMenuWhoseYesQuits()
    {
        // Escape from the level picker or the vehicle picker, and backBtn in scene 1, all reach
        // scene 0; Escape in the menu opens the quit box, whose yes logs quit and sets
        // Engine.QuitRequested.
        Assert.Contains("scene 0", Run("wait 0.1", "press Play", "wait 0.1", "key Escape"));
        Assert.Contains("scene 0", Run("load 3", "wait 0.1", "key Escape"));
        Assert.Contains("scene 0", Run("load 1", "wait 0.1", "press backBtn"));
        Assert.Contains("quit", Run("wait 0.1", "key Escape", "wait 2", "press MainBox/yes"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PickersStopAtTheirLastEntry()
    {
        Run("wait 0.1", "press Play", "wait 0.1");
        // Seven steps reach card8, the last, where rightBtn disables; the vehicle picker has three
        // entries, with the last at local z -173.
        for (int i = 0; i < 7; i++) Run("press rightBtn", "wait 0.2");
        Assert.Contains("rightBtn is disabled", Run("press rightBtn"));
        Assert.Equal(0.9f, Find("card8").transform.localScale.x, 2);
        Run("load 3", "wait 0.1", "press rightBtn", "wait 1.1", "press rightBtn", "wait 1.1");
        Assert.Contains("rightBtn is disabled", Run("press rightBtn"));
        Assert.Equal(-173, Find("busCam").transform.localPosition.z, 2);
    }
}
