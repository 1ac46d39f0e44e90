/*
 * Drives whole game flows through text commands: the menu, the level and vehicle pickers, the race
 * and its ending panels. It then checks the log text that Run returns, object positions, saved
 * preferences and the time scale. Waits that follow a press give slides and delays time to finish
 * before positions are read.
 */
using UnityEngine;
using Xunit;

/// <summary>One test a job, driven through the player's scenes and commands.</summary>
public class JobTests : PlayerTest
{
    [Fact]
    public void MenuRatesAsksBeforeQuittingAndPlays()
    {
        Assert.Contains("ads: RateUs", Run("wait 0.1", "press RateUs"));
        // Escape opens the quit box, and while it is up the Play button is reported as scaled to
        // zero, so pressing it loads nothing.
        Assert.Contains("Play is scaled to zero", Run("key Escape", "wait 2", "press Play"));
        Assert.Equal(0, Find("MainBox").transform.localPosition.y, 2);
        // Answering no sends the box off to world y 15, after which Play loads scene 1 again.
        Run("press no", "wait 2");
        Assert.Equal(15, Find("MainBox").transform.position.y, 2);
        Assert.Contains("scene 1", Run("press Play"));
    }

    [Fact]
    public void LevelPickerSlidesAndRefusesALockedCard()
    {
        // The first short wait lets the menu start before Play opens the level picker, where only
        // card1 is unlocked.
        Run("wait 0.1", "press Play", "wait 0.1");
        Assert.False(Find("lock1").activeSelf);
        Assert.True(Find("lock2").activeSelf);
        // One step right leaves the card strip at x -2 with card2 grown to 0.9, and okBtn refuses
        // it because lock2 is still showing.
        Run("press rightBtn", "wait 0.5");
        Assert.Equal(-2, Find("levelCards").transform.localPosition.x, 2);
        Assert.Equal(0.9f, Find("card2").transform.localScale.x, 2);
        Assert.DoesNotContain("scene 2", Run("press okBtn", "wait 0.1"));
        // Back on card1, okBtn loads scene 2, and the race names FirstLevel a tenth of a second
        // later.
        Run("press leftBtn", "wait 0.5");
        Assert.Contains("scene 2", Run("press okBtn"));
        Assert.Contains("FirstLevel", Run("wait 0.1"));
    }

    [Fact]
    public void VehiclePickerShowsOkOnlyForAnUnlockedVehicle()
    {
        // In the vehicle picker (scene 3) the first entry disables leftBtn, and the 1.1 s waits
        // outlast the camera slide between entries.
        Assert.Contains("leftBtn is disabled", Run("load 3", "wait 0.1", "press leftBtn"));
        Run("press rightBtn", "wait 1.1");
        Assert.Equal(-159, Find("busCam").transform.localPosition.z, 2);
        // The second vehicle is locked, so okBtn stays inactive until the picker returns to the
        // first.
        Assert.Contains("okBtn is inactive", Run("press okBtn"));
        Run("press leftBtn", "wait 1.1");
        Assert.Contains("scene 2", Run("press okBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("busConditions"));
        // With selection and conditions saved as 3, one step left lands on the second entry at
        // -159, the same spot that one step right from the first reaches;
        // PickersStopAtTheirLastEntry puts the third at -173.
        PlayerPrefs.SetInt("busSelection", 3);
        PlayerPrefs.SetInt("busConditions", 3);
        Run("load 3", "wait 0.1", "press leftBtn", "wait 1.1");
        Assert.Equal(-159, Find("busCam").transform.localPosition.z, 2);
    }

    [Fact]
    public void RaceCountsDownThenStartsTheRival()
    {
        // Race is called with countdown: false, and 2.9 s in, the countdown object still shows,
        // the quad bike's wheel script is off, the rival has not left z 0 and audio is paused.
        Race(countdown: false);
        Run("wait 2.9");
        Assert.True(Find("startCountObj").activeSelf);
        Assert.False(Script<rotRollerTyres>("QuadBikeWheels").enabled);
        Assert.Equal(0, Find("enemyAI").transform.position.z);
        Assert.True(AudioListener.pause);
        // By 7 s in total the countdown is gone, the race canvas and wheels are on and audio
        // resumes; one more second moves the rival forward.
        Run("wait 4.1");
        Assert.False(Find("startCountObj").activeSelf);
        Assert.True(Find("rccCanvas").activeSelf);
        Assert.True(Script<rotRollerTyres>("QuadBikeWheels").enabled);
        Assert.False(AudioListener.pause);
        Run("wait 1");
        Assert.True(Find("enemyAI").transform.position.z > 0);
        // The pause button rests at local y 0.24 while racing, the same place it returns to after
        // Resume.
        Assert.Equal(0.24f, Find("pause").transform.localPosition.y, 2);
    }

    [Fact]
    public void PlayerCheckpointSwapsTheVehicleAndKeepsItsSpeed()
    {
        Race();
        // Driving at 10 for one second puts the quad bike at z 10. Touching p1_1 then swaps in the
        // tank at that position with the same 10 of forward velocity, plays the point sound,
        // counts one checkpoint and hands over to p1_2.
        var said = Run("drive QuadBike 10", "wait 1", "touch p1_1 QuadBikeCollider");
        Assert.Contains("sound: pointSound", said);
        Assert.True(Find("Tank").activeSelf);
        Assert.False(Find("QuadBike").activeSelf);
        Assert.Equal(10, Find("Tank").transform.position.z, 1);
        Assert.Equal(10, Find("Tank").GetComponent<Rigidbody>().velocity.z, 1);
        Assert.Equal(1, GameManager.Instance.checkPointCounter);
        Assert.False(Find("p1_1").activeSelf);
        Assert.True(Find("p1_2").activeSelf);
    }

    [Fact]
    public void RivalCheckpointsSwapItsVehicleAndMoveTheFinish()
    {
        Race();
        // The rival swaps vehicles on its own rig triggers: the tank model takes over from
        // QuadBikeAI and turns kinematic only 1.1 s later.
        Run("touch TankRig QuadBikeAI");
        Assert.True(Find("Model_Misc_Tank2").activeSelf);
        Assert.False(Find("QuadBikeAI").activeSelf);
        Assert.False(Find("Model_Misc_Tank2").GetComponent<Rigidbody>().isKinematic);
        Run("wait 1.1");
        Assert.True(Find("Model_Misc_Tank2").GetComponent<Rigidbody>().isKinematic);
        // Two more rig swaps bring the rival back to QuadBikeAI at local y 0.43. Its e1_4
        // checkpoint then logs full4, brings out the monster truck and moves the finish to z 200.
        Run("touch BikeRig Model_Misc_Tank2", "touch QuadBikeRig BikeAI", "wait 1.1");
        Assert.Equal(0.43f, Find("QuadBikeAI").transform.localPosition.y, 2);
        Assert.Contains("full4", Run("touch e1_4 QuadBikeAI", "wait 0.1"));
        Assert.True(Find("Car_Monster_group").activeSelf);
        Assert.Equal(200, Find("PakingPoint").transform.position.z, 2);
    }

    [Fact]
    public void FinishWonUnlocksTheNextLevelInThePicker()
    {
        Race();
        // The touches follow the player's vehicles in turn, each made by the collider of the
        // vehicle active at that point, and the short wait lets the last swap settle before the
        // finish.
        Run("touch p1_1 QuadBikeCollider", "touch p1_2 TankCollider", "touch BikeCam TankCollider", "touch BikeTire BikeCollider", "wait 0.1");
        Run("touch PakingPoint BikeCollider");
        // Winning level 1 saves Level 2 and shows confetti; the complete panel and its advert
        // follow 6.2 s later, with time frozen at scale 0.
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.True(Find("confetti").activeSelf);
        Assert.Contains("ads: ShowChartboost", Run("wait 6.2"));
        Assert.Equal(0, Find("LevelComplete").transform.localPosition.y, 2);
        Assert.Equal(0, Time.timeScale);
        // Back in the menu, card2 is now unlocked and starts SecondLevel.
        Assert.Contains("scene 0", Run("press LevelComplete/menu"));
        Run("wait 0.1", "press Play", "wait 0.1");
        Assert.False(Find("lock2").activeSelf);
        Assert.Contains("SecondLevel", Run("press rightBtn", "wait 0.5", "press okBtn", "wait 0.1"));
    }

    [Fact]
    public void FinishReachedByTheRivalLosesTheLevel()
    {
        Race();
        // The rival runs its whole checkpoint chain first, so its monster truck reaching the
        // finish loses the level: game over, an advert, the Crashed panel at y 0, time stopped and
        // Level still 1.
        Run("touch TankRig QuadBikeAI", "touch BikeRig Model_Misc_Tank2", "touch QuadBikeRig BikeAI", "touch e1_4 QuadBikeAI", "wait 0.1");
        var said = Run("touch PakingPoint Car_Monster_group", "wait 1.1");
        Assert.Contains("GAmeOver", said);
        Assert.Contains("ads: ShowUnityAd", said);
        Assert.Equal(0, Find("Crashed").transform.localPosition.y, 2);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void WaterEndsTheRaceAsACrash()
    {
        Race();
        // Water counts as a crash: the device vibrates, Track is marked crashed and the race
        // canvas gives way to the Crashed panel.
        Assert.Contains("vibrate", Run("touch water QuadBikeCollider", "wait 1.1"));
        Assert.True(Script<trackGameObjects>("Track").crashed);
        Assert.Equal(0, Find("Crashed").transform.localPosition.y, 2);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("rccCanvas").activeSelf);
    }

    [Fact]
    public void PauseFreezesTheRaceUntilResume()
    {
        Race();
        // Pause stops time and audio; the 0.6 s wait lets the Resume panel reach y 0, and a
        // further second leaves the rival exactly where it was.
        Run("press pause", "wait 0.6");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Find("Resume").transform.localPosition.y, 2);
        float z = Find("enemyAI").transform.position.z;
        Run("wait 1");
        Assert.Equal(z, Find("enemyAI").transform.position.z);
        // After Resume, time runs again at scale 1 and the rival moves on; the last quick pause
        // and resume checks that resuming 0.2 s into a pause still restores scale 1.
        Run("press Resume", "wait 1.2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(Find("rccCanvas").activeSelf);
        Assert.Equal(0.24f, Find("pause").transform.localPosition.y, 2);
        Assert.True(Find("enemyAI").transform.position.z > z);
        Run("press pause", "wait 0.2", "press Resume", "wait 1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SoundAndSteeringButtonsSwitchAndMarkTheChoice()
    {
        Race();
        // Sound reads true once the off button is pressed, alongside the paused audio, and the
        // pressed button grows to 1.1.
        Run("press soundOffBtn");
        Assert.True(AudioListener.pause);
        Assert.True(GameManager.Instance.Sound);
        Assert.Equal(1.1f, Find("soundOffBtn").transform.localScale.x, 2);
        Run("press soundOnBtn");
        Assert.False(AudioListener.pause);
        Assert.Equal(1.1f, Find("soundOnBtn").transform.localScale.x, 2);
        // For steering it is the unchosen button that shrinks to 0.8, and the choice is held in
        // RCC_Settings.instance.
        Run("press steerBtn");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal(0.8f, Find("arrowBtn").transform.localScale.x, 2);
        Run("press arrowBtn");
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal(0.8f, Find("steerBtn").transform.localScale.x, 2);
    }

    [Fact]
    public void ReplayNextAndMenuLeaveTheRace()
    {
        Race();
        // After a water crash, replay reloads FirstLevel with time back at 1. Pressing next twice
        // on the complete panel reaches SecondLevel and saves 2 under levelCondiotions, and the
        // game-over menu shows an interstitial before scene 0.
        Run("touch water QuadBikeCollider", "wait 1.1");
        Assert.Contains("FirstLevel", Run("press Crashed/replay", "wait 0.1"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("SecondLevel", Run("press LevelComplete/next", "press LevelComplete/next", "wait 0.2"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelCondiotions"));
        var said = Run("press GameOver/menu");
        Assert.Contains("ads: ShowAdmobInterstitial", said);
        Assert.Contains("scene 0", said);
    }

    [Fact]
    public void DeliveryOnLevelNinePlaysTheUnloadingAndHandsBackControl()
    {
        Race(9);
        // On level 9 the delivery point freezes the bus and moves itself to z 818; 2.1 s in, the
        // fire and crane appear and the race camera goes off.
        Run("touch DeliveryPoint Colliders(Clone)");
        Assert.True(Find("Bus").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(818, Find("DeliveryPoint").transform.position.z, 2);
        Run("wait 2.1");
        Assert.True(Find("buildingFire").activeSelf);
        Assert.True(Find("hurdle7Crane").activeSelf);
        Assert.False(Find("rccCam").activeSelf);
        // About 6.2 s after the delivery the shop camera ends, the load sits at local z 4.72, the
        // hurdle is gone, the bus is back under physics at z 1026.88 and Track's starttime is set.
        Assert.Contains("shop cam off", Run("wait 4.1"));
        Assert.Equal(4.72f, Find("hurdle7Load").transform.localPosition.z, 2);
        Assert.False(Find("hurdle7").activeSelf);
        Assert.True(Find("rccCam").activeSelf);
        Assert.Equal(1026.88f, Find("Bus").transform.position.z, 2);
        Assert.False(Find("Bus").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Script<trackGameObjects>("Track").starttime);
    }

    [Fact]
    public void TankRotTiltsTheTankAndFlipsTheMonsterTruck()
    {
        Race();
        // The rival's tank on tankRot tilts enemyAI to z 331, which is -29 degrees in the 0 to 360
        // form eulerAngles gives, and sets correctRotation's stop flag.
        Run("touch TankRig QuadBikeAI", "touch tankRot Model_Misc_Tank2", "wait 0.1");
        Assert.Equal(331, Find("enemyAI").transform.eulerAngles.z, 1);
        Assert.True(GameManager.Instance.TankRot);
        Assert.True(Script<correctRotation>("enemyAI").stopRotaiton);
        Run("touch BikeRig Model_Misc_Tank2", "touch QuadBikeRig BikeAI", "touch e1_4 QuadBikeAI");
        // Once the rival drives the monster truck, tankRot instead flips it to (0, 90, 180) and
        // disables correctRotation; the printed vectors are compared, so only their rounded form
        // must match.
        Run("touch tankRot Car_Monster_group", "wait 0.1");
        Assert.Equal(new Vector3(0, 90, 180).ToString(), Find("enemyAI").transform.eulerAngles.ToString());
        Assert.True(GameManager.Instance.useRot);
        Assert.False(Script<correctRotation>("enemyAI").enabled);
    }
}
