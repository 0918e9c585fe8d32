/*
 * Runs the game's scripts through Program, the same entry the console uses, and checks wheel
 * torques, steering, hitching, crashes, the clock, parking, the menus and the wheel meshes. Each
 * test starts with Program.Load, which rebuilds the scene and clears the touches and the GUI
 * record but keeps PlayerPrefs. It then feeds touches, moves or hits and steps whole 0.02 s frames
 * before asserting. A touch is seen as Began in one frame and as Stationary after that, so most
 * checks come after at least two frames.
 */
using System;
using UnityEngine;
using Xunit;

// The scripts share the engine's static state, so these run one at a time, in one class.
public class GameTests
{
    /// <summary>
    /// Car and Game look the object up again on every use, so they still point to the live scripts
    /// after a load or a menu click builds a new scene.
    /// </summary>
    private static Car Car
    {
        get { return GameObject.Find("Truck").GetComponent<Car>(); }
    }

    private static game Game
    {
        get { return GameObject.Find("Game").GetComponent<game>(); }
    }

    private static WheelCollider[] Wheels()
    {
        return new[] { Car.frontLeft, Car.frontRight, Car.backLeft, Car.backRight };
    }

    private static void Press(string pad)
    {
        // Each point lies inside one pad's 125-pixel square: gas 1130 to 1255 by 25 to 150, brake
        // 990 to 1115 by 25 to 150, connect 1130 to 1255 by 170 to 295. Every press uses finger 1,
        // so a second press moves that finger rather than adding one.
        if (pad == "gas")
            Program.Touch(1, 1190, 80);
        else if (pad == "brake")
            Program.Touch(1, 1050, 80);
        else
            Program.Touch(1, 1190, 230);
    }

    private static bool Drew(string style)
    {
        // Matches the "label <style> " prefix that GUI.Label records, so only labels drawn in the
        // last frame's OnGUI pass count.
        return GUI.drawn.Exists(d => d.StartsWith("label " + style + " "));
    }

    [Fact]
    public void GasPadDrivesAllFourWheelsWhileHeld()
    {
        Program.Load(0);
        Press("gas");
        Program.Frames(2);
        // The expected torque is maxTorque times the frame time: 5000 × 0.02 = 100 on each wheel.
        Assert.All(Wheels(), w => Assert.Equal(5000 * 0.02f, w.motorTorque));
        Assert.All(Wheels(), w => Assert.Equal(0, w.brakeTorque));
        Program.Lift(1);
        Program.Frames(2);
        Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
    }

    [Fact]
    public void NoGasAfterACrashLostCargoOrOutOfTime()
    {
        // The three ways a run ends are a crash into the cone, the crate landing on the ground,
        // and a clock that runs out within one frame. Level 1 is loaded for each one so no flag
        // carries over.
        Action[] ends = { () => Program.Hit("Truck", "Cone"), () => Program.Hit("Crate", "Ground"), () => Game.timeLeft = 0.01f };
        foreach (Action end in ends)
        {
            Program.Load(1);
            end();
            Press("gas");
            Program.Frames(3);
            Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
        }
    }

    [Fact]
    public void BrakeHoldsWhileMovingThenReversesOnceStopped()
    {
        Program.Load(0);
        Rigidbody body = GameObject.Find("Truck").GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 3);
        Press("brake");
        Program.Frames(2);
        // A forward velocity of 3 is expected to read as carSpeed 15.
        Assert.Equal(15, Car.carSpeed);
        Assert.All(Wheels(), w => Assert.Equal(300, w.brakeTorque));
        Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
        // Once the truck has stopped, the same brake press is expected to give reverse torque,
        // -100, and to keep it while the truck rolls backwards.
        body.velocity = new Vector3(0, 0, 0);
        Program.Frames(2);
        Assert.All(Wheels(), w => Assert.Equal(0, w.brakeTorque));
        Assert.All(Wheels(), w => Assert.Equal(-5000 * 0.02f, w.motorTorque));
        body.velocity = new Vector3(0, 0, -3);
        Program.Frames(2);
        Assert.All(Wheels(), w => Assert.Equal(-5000 * 0.02f, w.motorTorque));
    }

    [Fact]
    public void AfterClearTheBrakeBranchRunsWithNoPad()
    {
        Program.Load(0);
        Program.Run("move Truck 0 0 30");
        Program.Frames(3);
        Assert.True(Car.clear);
        Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
        // After the level is cleared, forward motion alone is expected to apply the 300 brake
        // torque without any pad pressed.
        GameObject.Find("Truck").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
        Program.Frames(1);
        Assert.All(Wheels(), w => Assert.Equal(300, w.brakeTorque));
    }

    [Fact]
    public void DraggingTheWheelSteersAndItSpringsBackWhenReleased()
    {
        Program.Load(0);
        // The finger goes from 100 pixels right of (153, 153) to 100 pixels above it, a 90-degree
        // drag. The expected tilt is 90 / 500 = 0.18, and the steer angle is 30 × 0.18 = 5.4.
        Program.Touch(2, 253, 153);
        Program.Frames(1);
        Program.Touch(2, 153, 253);
        Program.Frames(2);
        Assert.Equal(90f / 500, Car.direksiyon.EgimiAl());
        Assert.Equal(30 * 90f / 500, Car.frontLeft.steerAngle, 4);
        Assert.Equal(30 * 90f / 500, Car.frontRight.steerAngle, 4);
        Assert.Contains(GUI.drawn, d => d.StartsWith("box ") && d.Contains("steering wheel") && d.Contains("turned 90"));
        Program.Lift(2);
        // The expected value counts ten steps of 200 × 0.02 = 4 degrees in these eleven frames:
        // (90 - 40) / 500 = 0.1. Twenty more frames can take back far more than the 50 degrees
        // left, so the tilt should be exactly 0.
        Program.Frames(11);
        Assert.Equal((90f - 10 * 200 * 0.02f) / 500, Car.direksiyon.EgimiAl(), 4);
        Program.Frames(20);
        Assert.Equal(0, Car.direksiyon.EgimiAl());
    }

    [Fact]
    public void WheelIgnoresTouchesOutsideAndHoldsItsLock()
    {
        Program.Load(0);
        // Both points lie far from the wheel at (153, 153), so the drag is expected to leave the
        // tilt at 0.
        Program.Touch(2, 600, 400);
        Program.Frames(1);
        Program.Touch(2, 600, 300);
        Program.Frames(1);
        Assert.Equal(0, Car.direksiyon.EgimiAl());
        Program.Lift(2);
        Program.Frames(1);
        // There are 80 steps of π/8 around a 100-pixel circle, which makes ten full turns, or 3600
        // degrees. That is far past 500 degrees, so the tilt is expected to stop at the lock
        // value, 1.
        for (int step = 0; step < 80; step++)
        {
            double angle = step * Math.PI / 8;
            Program.Touch(3, 153 + 100 * (float)Math.Sin(angle), 153 + 100 * (float)Math.Cos(angle));
            Program.Frames(1);
        }
        Assert.Equal(1, Car.direksiyon.EgimiAl());
    }

    [Fact]
    public void ConnectPadHitchesTheGuideOntoTheHookAndReleasesIt()
    {
        Program.Load(1);
        GameObject guide = GameObject.Find("Guide");
        GameObject hook = GameObject.Find("Hook");
        // With the truck at z -0.8, the hook sits at -4.3, 0.2 from the guide at -4.5. The next
        // test's -0.65 leaves them 0.35 apart, which is expected to be out of reach.
        Program.Run("move Truck 0 0 -0.8");
        Press("connect");
        Program.Frames(10);
        Assert.True(guide.GetComponent<Rigidbody>().isKinematic);
        // After ten frames the guide is expected to be kinematic and moving toward the hook, but
        // not yet at -4.3.
        Assert.InRange(guide.transform.position.z, -4.5f, -4.31f);
        Program.Frames(20);
        Assert.Same(hook.transform, guide.transform.parent);
        Assert.Equal(0, Vector3.Distance(guide.transform.position, hook.transform.position), 4);
        Assert.True(Game.connected);
        Assert.Equal("connected", GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture.name);
        // Lifting and stepping a frame removes finger 1, so the next press is a fresh Began touch
        // rather than a held one.
        Program.Lift(1);
        Program.Frames(1);
        Press("connect");
        Program.Frames(2);
        Assert.Null(guide.transform.parent);
        Assert.False(guide.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Game.connected);
        Assert.Equal("disconnected", GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture.name);
    }

    [Fact]
    public void ConnectPadDoesNothingWithTheGuideFartherThanTheReach()
    {
        Program.Load(1);
        Program.Run("move Truck 0 0 -0.65");
        Press("connect");
        Program.Frames(30);
        Assert.False(GameObject.Find("Guide").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Game.connected);
    }

    [Fact]
    public void CrashStopsTheClockAndOpensTheCrashMenuAfterTheDelay()
    {
        Program.Load(0);
        GoogleMobileAdsDemoScript ads = GameObject.Find("ADLoader").GetComponent<GoogleMobileAdsDemoScript>();
        Program.Hit("Truck", "Cone");
        Program.Frames(1);
        float timeLeft = Game.timeLeft;
        Assert.True(Car.crashed);
        Assert.True(Drew("crashed"));
        // 95 frames is 1.9 s, still short of the 2 s timerDelay, so the menu stays hidden. After
        // ten more frames (2.1 s) it is expected to be shown, with one interstitial and the
        // banner.
        Program.Frames(95);
        Assert.Equal(timeLeft, Game.timeLeft);
        Assert.False(Game.nguiMenuCrashed.activeSelf);
        Program.Frames(10);
        Assert.True(Game.nguiMenuCrashed.activeSelf);
        Assert.Equal(1, ads.interstitialsShown);
        Assert.True(ads.bannerShown);
    }

    [Fact]
    public void OnlyTheListedTagsCrashTheTruckAndTheTrailer()
    {
        foreach (string tag in new[] { "cone", "baricade", "crate", "fence", "pole", "wall", "block", "pipe" })
        {
            Program.Load(0);
            // The new object joins the scene when it is built, so the tag set afterwards is the
            // one Hit passes on.
            new GameObject("Obstacle").tag = tag;
            Program.Hit("Truck", "Obstacle");
            Assert.True(Car.crashed, tag);
        }
        Program.Load(1);
        // Neither the ground nor the trailer's own crate is expected to crash anything. The
        // trailer hitting the garage is expected to set the truck's crashed flag.
        Program.Hit("Truck", "Ground");
        Program.Hit("Trailer", "Crate");
        Assert.False(Car.crashed);
        Program.Hit("Trailer", "Garage");
        Assert.True(Car.crashed);
    }

    [Fact]
    public void CargoIsLostOnAnythingButTheTrailerOrACrate()
    {
        Program.Load(1);
        Program.Hit("Crate", "Trailer");
        Program.Hit("Crate", "Crate");
        Assert.False(Car.lostObj);
        Program.Hit("Crate", "Ground");
        Program.Frames(1);
        Assert.True(Car.lostObj);
        Assert.True(Drew("cargolost"));
    }

    [Fact]
    public void ClockCountsDownAndRunsOut()
    {
        Program.Load(0);
        // 125.7 s is expected to show as 02:05, that is 125 whole seconds. Then 0.03 s with three
        // 0.02 s frames is expected to stop at 0, not go below it.
        Game.timeLeft = 125.7f;
        Program.Frames(1);
        Assert.Contains(GUI.drawn, d => d.StartsWith("label time \"02:05\""));
        Game.timeLeft = 0.03f;
        Program.Frames(3);
        Assert.Equal(0, Game.timeLeft);
        Assert.True(Car.outOfTime);
        Assert.True(Drew("outoftime"));
    }

    [Fact]
    public void TruckZoneNeedsAllFourSensorsAndAStop()
    {
        Program.Load(0);
        Program.Run("move Truck 0 0 30");
        // A speed of 0.2 is expected to be too fast to count as parked, and 0.1 slow enough.
        Program.Run("velocity Truck 0 0 0.2");
        Program.Frames(1);
        Assert.False(Game.carParked);
        Program.Run("velocity Truck 0 0 0.1");
        // The tag search keeps scene order, so [0] is the first sensor built. Moving it to the
        // origin takes it out of the zone, which should give the not-parked label until it is put
        // back inside at z 30.
        GameObject.FindGameObjectsWithTag("carsensor")[0].transform.position = new Vector3(0, 0.5f, 0);
        Program.Frames(1);
        Assert.False(Game.carParked);
        Assert.True(Drew("cnpark"));
        GameObject.FindGameObjectsWithTag("carsensor")[0].transform.position = new Vector3(0, 0.5f, 30);
        Program.Frames(1);
        Assert.True(Game.carParked);
        Assert.True(Drew("cpark"));
    }

    [Fact]
    public void TrailerZoneNeedsAllFiveSensors()
    {
        Program.Load(1);
        Program.Run("move Trailer 10 0 -10");
        // [2] is the trailer's middle sensor, which sits at (10, 0.5, -10) once the trailer has
        // moved. Moving it to the origin leaves four of the five sensors in the zone.
        GameObject.FindGameObjectsWithTag("sensor")[2].transform.position = new Vector3(0, 0.5f, 0);
        Program.Frames(1);
        Assert.False(Game.trailerParked);
        GameObject.FindGameObjectsWithTag("sensor")[2].transform.position = new Vector3(10, 0.5f, -10);
        Program.Frames(1);
        Assert.True(Game.trailerParked);
    }

    [Fact]
    public void GaragesParkTheTruckAndTheTrailerAndATruckGarageChecksNoTrailer()
    {
        Program.Load(2);
        Program.Run("move Truck 0 0 30");
        Program.Run("move Trailer 10 0 -10");
        Program.Frames(1);
        Assert.True(Game.carParked);
        Assert.True(Game.trailerParked);
        GameObject.FindGameObjectsWithTag("sensor")[2].transform.position = new Vector3(0, 0.5f, 0);
        Program.Frames(1);
        Assert.False(Game.trailerParked);
        // This reloads level 2 and sets parkTrailer on the truck garage. It calls Start again by
        // hand because Load already ran it with the old setting. The real trailer garage is
        // deactivated so only the truck garage can see the trailer, which it is still expected not
        // to park.
        Program.Load(2);
        Garage truckGarage = GameObject.Find("Parking").GetComponent<Garage>();
        truckGarage.parkTrailer = true;
        truckGarage.Start();
        GameObject.Find("Trailer Parking").SetActive(false);
        Program.Run("move Trailer 0 0 30");
        Program.Frames(1);
        Assert.False(Game.trailerParked);
    }

    [Fact]
    public void ParkingClearsTheLevelAndSavesTheNextOne()
    {
        Program.Load(0);
        Program.Run("move Truck 0 0 30");
        Program.Frames(2);
        Assert.True(Car.clear);
        // Clearing level 0 is expected to save 1 as the next level. Clearing level 1 later saves
        // 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.True(Drew("clear"));
        Assert.True(Game.nguiMenuNextLevel.activeSelf);
        Assert.Equal(1, GameObject.Find("ADLoader").GetComponent<GoogleMobileAdsDemoScript>().interstitialsShown);
    }

    [Fact]
    public void OnATrailerLevelTheTruckAloneDoesNotClear()
    {
        Program.Load(1);
        Program.Run("move Truck 0 0 30");
        Program.Frames(2);
        Assert.False(Car.clear);
        Assert.True(Drew("tnpark"));
        Program.Run("move Trailer 10 0 -10");
        Program.Frames(2);
        Assert.True(Car.clear);
        Assert.True(Drew("tpark"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void MenuButtonsReloadOrAdvanceAndHideTheBanner()
    {
        Program.Load(1);
        Program.Hit("Truck", "Wall");
        // 110 frames is 2.2 s, past the 2 s delay, so the crash menu and its banner are expected
        // to be up before Restart is clicked.
        Program.Frames(110);
        GoogleMobileAdsDemoScript ads = GameObject.Find("ADLoader").GetComponent<GoogleMobileAdsDemoScript>();
        Assert.True(ads.bannerShown);
        Program.Click("restart");
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(ads.bannerShown);
        Assert.False(Car.crashed);
        Program.Run("move Truck 0 0 30");
        Program.Run("move Trailer 10 0 -10");
        Program.Frames(2);
        // The restart built a new scene, so the ad loader is fetched again before the Next click
        // is checked against it.
        ads = GameObject.Find("ADLoader").GetComponent<GoogleMobileAdsDemoScript>();
        Program.Click("next");
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(ads.bannerShown);
        Program.Run("move Truck 0 0 30");
        Program.Run("move Trailer 10 0 -10");
        Program.Frames(2);
        // Next on the last of the three levels is expected to wrap around to level 0.
        Program.Click("next");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void WheelMeshesSitOnTheGroundOrHangAndSpinWithRpm()
    {
        Program.Load(0);
        GameObject mesh = GameObject.Find("FL Wheel");
        Program.Run("rpm 60");
        Program.Frames(2);
        Assert.Equal(0.4f, mesh.transform.position.y, 4);
        // 60 rpm is 360 degrees a second, so the expected turn is 360 × 0.02 = 7.2 degrees about
        // x.
        Quaternion spun = Quaternion.Euler(60 * 6 * 0.02f, 0, 0);
        Assert.Equal(spun.x, mesh.transform.rotation.x, 4);
        Assert.Equal(spun.w, mesh.transform.rotation.w, 4);
        Program.Run("move Truck 0 2 0");
        Program.Frames(1);
        // Lifting the truck by 2 puts the collider at y 2.5. The mesh is expected to hang there
        // less the 0.2 suspension distance, at x -1 and z 2. Both sides are compared as printed
        // strings.
        Assert.Equal(new Vector3(-1, 2.5f - 0.2f, 2).ToString(), mesh.transform.position.ToString());
    }
}
