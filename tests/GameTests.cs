/*
 * Plays the game's scenes frame by frame through Host and checks what a player would see and hear:
 * pedals, the four steering modes, the follow camera, damage, the timer, the level-complete menu,
 * stars, level locks, settings and ads. Each test begins with Host.Reset, mostly through Play,
 * which stores the steering choice before loading the scene. Touch turns an object's screen point
 * from Scenes.ScreenPoint into a finger event for Host, and Tap adds a press and a release with a
 * frame after each. Field reads the scripts' private state by reflection. Host and PlayerPrefs are
 * static and shared by every test, and the assembly attribute runs the tests one at a time.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes that example/ builds, through the stand-in's host side, as a player would.</summary>
public class GameTests
{
    /// <summary>
    /// Runs once, before any test or helper of the class is used, so the scenes are registered
    /// ahead of every Host.Load.
    /// </summary>
    static GameTests() => Scenes.Register();

    static GameObject Find(string name) => Host.Find(name);
    static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();
    /// <summary>
    /// Looks up an instance field by name on the object's runtime type, public or not, and boxes
    /// its value. A wrong name makes GetField return null, and GetValue then throws. Private fields
    /// declared on a base class are not found this way.
    /// </summary>
    static object Field(object owner, string name) =>
        owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

    /// <summary>
    /// Puts the finger at the object's screen point. Touch itself runs no frame, so callers step
    /// frames for the scripts to react.
    /// </summary>
    static void Touch(string name, TouchPhase phase, int finger = 0) => Host.Touch(finger, phase, Scenes.ScreenPoint(Find(name)).Value);

    static void Tap(string name)
    {
        // A frame after each phase lets the scripts see the press and the release in separate
        // frames.
        Touch(name, TouchPhase.Began);
        Host.Frame();
        Touch(name, TouchPhase.Ended);
        Host.Frame();
    }

    /// <summary>Loads a scene with fresh preferences (the steering choice saved first) and runs it for some seconds.</summary>
    static void Play(int scene, float seconds = 2.1f, int steer = 0)
    {
        Host.Reset();
        // In these tests 0 is the joystick, 1 the Left and Right buttons, 2 the steering wheel and
        // 3 tilt.
        PlayerPrefs.SetInt("SteerID", steer);
        Host.Load(scene);
        // The default 2.1 s covers the start-up that CarStartsUpThenHandsOverControl measures: at
        // 1.5 s the gas still gives no torque, and after 2.1 s it does.
        Host.Run(seconds);
    }

    static WheelCollider Wheel(string name) => Get<WheelCollider>(name);

    /// <summary>The player's car collides with the named object.</summary>
    static void Hit(string name) => Host.Collide(Find("Car"), Find(name));

    /// <summary>What the next seconds of frames add to the log, but for the ads service starting.</summary>
    static System.Collections.Generic.List<string> Logged(float seconds)
    {
        Host.Log.Clear();
        Host.Run(seconds);
        // Dropping the ads lines lets assertions on scene loads hold whether or not the ads
        // service started in those frames.
        return Host.Log.Where(line => !line.StartsWith("ads ")).ToList();
    }

    [Fact]
    public void CarStartsUpThenHandsOverControl()
    {
        Host.Reset();
        PlayerPrefs.SetInt("SteerID", 2);
        Host.Load(1);
        // Load runs no frame, so the controls stay hidden until the first Host.Frame. SteerID 2
        // then keeps the joystick hidden.
        Assert.False(Find("Pedals").activeSelf);
        Assert.False(Find("SteerWheel").activeSelf);
        Host.Frame();
        Assert.True(Find("Pedals").activeInHierarchy);
        Assert.True(Find("SteerWheel").activeInHierarchy);
        Assert.False(Find("Joystick").activeInHierarchy);
        Assert.True(Get<AudioSource>("StartSound").isPlaying);
        Assert.False(Get<AudioSource>("EngineSound").isPlaying);
        // The gas is pressed during start-up: at 1.5 s the engine sound has begun, but the rear
        // wheel still has no torque.
        Touch("Gas", TouchPhase.Began);
        Host.Run(1.5f);
        Assert.True(Get<AudioSource>("EngineSound").isPlaying);
        Assert.Equal(0, Wheel("WheelRL").motorTorque);
        Host.Run(0.6f);
        // A fresh press once 2.1 s have passed in all gives torque within 0.1 s.
        Touch("Gas", TouchPhase.Began);
        Host.Run(0.1f);
        Assert.True(Wheel("WheelRL").motorTorque > 0);
    }

    [Fact]
    public void PedalsDriveReverseAndBrake()
    {
        Play(1);
        var wheels = Get<PlayerCar5>("Car").ColliderWheels;
        Touch("Gas", TouchPhase.Began);
        Host.Run(0.1f);
        Assert.All(wheels, w => Assert.True(w.motorTorque > 0));
        Assert.True(Get<ParticleSystem>("Smoke").isPlaying);
        // A finger that slid off the pedal still lets go of it; another finger's release does not.
        Host.Touch(1, TouchPhase.Ended, new Vector2(400, 400));
        Host.Run(0.1f);
        Assert.All(wheels, w => Assert.True(w.motorTorque > 0));
        Host.Touch(0, TouchPhase.Ended, new Vector2(400, 400));
        Host.Run(0.1f);
        Assert.All(wheels, w => Assert.Equal(0, w.motorTorque));

        Touch("Reverse", TouchPhase.Began);
        Host.Run(0.1f);
        Assert.All(wheels, w => Assert.True(w.motorTorque < 0));
        Assert.True(Get<AudioSource>("ReverseSound").isPlaying);
        Assert.True(Find("ReverseLight").activeSelf);
        Touch("Reverse", TouchPhase.Ended);
        Host.Frame();
        // The brake is pressed with finger 1 after Reverse is let go. Every wheel gets 1000 brake
        // torque, the brake light shows and the reverse sound stops. Letting go clears both the
        // torque and the light.
        Touch("Brake", TouchPhase.Began, 1);
        Host.Run(0.1f);
        Assert.All(wheels, w => Assert.Equal(1000, w.brakeTorque));
        Assert.True(Find("BrakeLight").activeSelf);
        Assert.False(Get<AudioSource>("ReverseSound").isPlaying);
        Touch("Brake", TouchPhase.Ended, 1);
        Host.Run(0.1f);
        Assert.False(Find("BrakeLight").activeSelf);
        Assert.All(wheels, w => Assert.Equal(0, w.brakeTorque));
    }

    [Fact]
    public void DrivingSetsDragGearsPitchAndWheelModels()
    {
        Play(1, steer: 3);
        var car = Get<PlayerCar5>("Car");
        var body = Get<Rigidbody>("Car");
        // A tilt of 0.1 steers 10 degrees, as TiltSteersWithinTheLimit shows, and the wheel
        // model's y angle checks this at the end.
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Touch("Gas", TouchPhase.Began);
        var gears = new System.Collections.Generic.List<int> { 0 };
        for (int i = 0; i < 250; i++)
        {
            Host.Frame();
            // Only changes of gear are recorded, so the list reads as the sequence of gears,
            // starting from the 0 placed in it.
            if ((int)Field(car, "CurrentGear") != gears[^1]) gears.Add((int)Field(car, "CurrentGear"));
        }
        Assert.True(body.velocity.z > 3);
        float speed = (float)Field(car, "CarSpeed");
        // Drag is expected to be the car's speed over 20, and engine pitch 1 + speed / 9.5 × 1.2.
        // At a speed of 9.5 that gives drag 0.475 and pitch 2.2.
        Assert.Equal(speed / 20, body.drag, 4);
        Assert.Equal(1 + speed / 9.5f * 1.2f, Get<AudioSource>("EngineSound").pitch, 4);
        // Low RPM picks the highest gear that keeps it above MinEngineRPM (2); the maximum picks the first below MaxEngineRPM (0).
        Assert.Equal(new[] { 0, 2, 0 }, gears);
        Assert.Equal(Wheel("WheelFL").transform.position, Find("ModelFL").transform.position);
        Assert.Equal(10, Find("ModelFL").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void DamageCostsLivesAndReloads()
    {
        Play(1);
        Hit("Wall");
        Assert.False(Find("Life4").activeSelf);
        Assert.True(Find("Life3").activeSelf);
        Assert.True(Get<AudioSource>("CrashSound").isPlaying);
        Hit("Wall");
        Hit("Wall");
        // Three hits leave one life and load nothing. The fourth reloads the same scene, scene 1,
        // and Life4 shows again there.
        Assert.Empty(Logged(0.02f));
        Hit("Wall");
        Assert.Equal(new[] { "scene 1 Level 1" }, Logged(0.02f));
        Assert.True(Find("Life4").activeSelf);

        // Level 25 starts with all four life icons hidden, so a single hit reloads it.
        Play(25);
        Assert.All(new[] { "Life1", "Life2", "Life3", "Life4" }, life => Assert.False(Find(life).activeSelf));
        Hit("Wall");
        Assert.Equal(new[] { "scene 25 Level 25" }, Logged(0.02f));
    }

    [Fact]
    public void AlarmBlinksAndFinishOpensTheMenu()
    {
        Play(1);
        // The alarm car counts as a hit too: it takes Life4 as well as starting the alarm.
        Hit("AlarmCar");
        Assert.True(Get<AudioSource>("Alarm").isPlaying);
        Assert.True(Find("AlarmLights").activeSelf);
        Assert.False(Find("Life4").activeSelf);
        // The lights blink on a half-second step: off after 0.52 s, then on again 0.5 s later.
        Host.Run(0.52f);
        Assert.False(Find("AlarmLights").activeSelf);
        Host.Run(0.5f);
        Assert.True(Find("AlarmLights").activeSelf);

        Touch("Gas", TouchPhase.Began);
        Host.Run(1);
        // Within 0.5 s of the finish, the car is stopped, the controls are hidden and
        // LevelCompMenu is open.
        Hit("Finish");
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Car").velocity);
        Assert.False(Find("Pedals").activeSelf);
        Assert.False(Find("Joystick").activeSelf);
        Assert.True(Find("LevelCompMenu").activeSelf);
    }

    [Fact]
    public void JoystickSteersTheWayItIsPushed()
    {
        Play(1);
        Touch("Thumb", TouchPhase.Began);
        Host.Frame();
        for (int i = 0; i < 5; i++)
        {
            // Each move is 20 px left of wherever the thumb now is, so the drag adds up over five
            // frames. Both front wheels stop at -30.
            Host.Touch(0, TouchPhase.Moved, Scenes.ScreenPoint(Find("Thumb")).Value - new Vector2(20, 0));
            Host.Frame();
        }
        Host.Frame();
        Assert.Equal(-30, Wheel("WheelFL").steerAngle, 3);
        Assert.Equal(-30, Wheel("WheelFR").steerAngle, 3);
        // One move 20 px to the right, then 0.04 s, leaves the angle between -29 and -20, so it
        // eases back rather than jumping.
        Host.Touch(0, TouchPhase.Moved, Scenes.ScreenPoint(Find("Thumb")).Value - new Vector2(-20, 0));
        Host.Run(0.04f);
        Assert.InRange(Wheel("WheelFL").steerAngle, -29, -20);
        // SetThumbPos5 recentres the thumb when the joystick is shown again.
        Find("Joystick").SetActive(false);
        Find("Joystick").SetActive(true);
        Assert.Equal(Vector3.zero, Find("Thumb").transform.localPosition);
        Touch("Thumb", TouchPhase.Began);
        Host.Frame();
        Host.Touch(0, TouchPhase.Moved, Scenes.ScreenPoint(Find("Thumb")).Value - new Vector2(-20, 0));
        Host.Run(0.04f);
        Assert.True(Wheel("WheelFL").steerAngle > 0);
        // A release off the thumb still recentres it.
        Host.Touch(0, TouchPhase.Ended, new Vector2(400, 400));
        Host.Run(0.04f);
        Assert.Equal(0, Wheel("WheelFL").steerAngle);
    }

    [Fact]
    public void SteerButtonsTurnWhileHeld()
    {
        Play(1, steer: 1);
        Touch("Left", TouchPhase.Began);
        // Steering builds up while the button is held: between -1 and -29 after 0.2 s, and the -30
        // limit after 1.2 s. It is back to 0 within 0.1 s of release.
        Host.Run(0.2f);
        Assert.InRange(Wheel("WheelFL").steerAngle, -29, -1);
        Host.Run(1);
        Assert.Equal(-30, Wheel("WheelFR").steerAngle, 3);
        Touch("Left", TouchPhase.Ended);
        Host.Run(0.1f);
        Assert.Equal(0, Wheel("WheelFL").steerAngle);
        Touch("Right", TouchPhase.Began);
        Host.Run(0.2f);
        Assert.True(Wheel("WheelFL").steerAngle > 0);
        // Holding both buttons cancels out.
        Touch("Left", TouchPhase.Began, 1);
        Host.Run(0.1f);
        float both = Wheel("WheelFL").steerAngle;
        Host.Run(0.2f);
        Assert.Equal(both, Wheel("WheelFL").steerAngle);
    }

    [Fact]
    public void SteeringWheelTurnsAndSpringsBack()
    {
        Play(1, steer: 2);
        var pivot = Scenes.ScreenPoint(Find("SteerWheel")).Value;
        // These points are 50 px above, right of, below and left of the wheel's centre, a quarter
        // turn apart.
        Vector2[] around = { new(pivot.x, pivot.y + 50), new(pivot.x + 50, pivot.y), new(pivot.x, pivot.y - 50), new(pivot.x - 50, pivot.y) };
        Host.Touch(0, TouchPhase.Began, around[0]);
        Host.Frame();
        Host.Touch(0, TouchPhase.Moved, around[1]);
        Host.Run(0.04f);
        // Top to right is a quarter turn clockwise, so 90 × 0.083 = 7.47 degrees of steer.
        Assert.Equal(90 * 0.083f, Wheel("WheelFL").steerAngle, 3);
        // Five more quarter turns make 540 degrees dragged in all, yet the steer ends at 360 ×
        // 0.083 = 29.88, as if the wheel stopped at one full turn.
        for (int i = 2; i < 7; i++)
        {
            Host.Touch(0, TouchPhase.Moved, around[i % 4]);
            Host.Frame();
        }
        Host.Frame();
        Assert.Equal(360 * 0.083f, Wheel("WheelFR").steerAngle, 3);
        Host.Touch(0, TouchPhase.Ended, around[2]);
        // After release the wheel springs back to 0 within 2 s.
        Host.Run(2);
        Assert.Equal(0, Wheel("WheelFL").steerAngle);
        // A slow drag, half a degree a frame, turns it as far as a quick one.
        Host.Touch(0, TouchPhase.Began, around[0]);
        // Twenty steps of half a degree add up to 10 degrees, so 0.83 of steer is expected. Each
        // step is set after its frame, and the final Run lets the last one count.
        for (int i = 1; i <= 20; i++)
        {
            Host.Frame();
            float turned = i * 0.5f * MathF.PI / 180;
            Host.Touch(0, TouchPhase.Moved, new(pivot.x + 50 * MathF.Sin(turned), pivot.y + 50 * MathF.Cos(turned)));
        }
        Host.Run(0.04f);
        Assert.Equal(10 * 0.083f, Wheel("WheelFL").steerAngle, 3);
    }

    [Fact]
    public void TiltSteersWithinTheLimit()
    {
        Play(1, steer: 3);
        Input.acceleration = new Vector3(0.1f, 0, 0);
        // A tilt of 0.1 gives 10 degrees, so 100 degrees per unit. A tilt of -0.5 would be -50,
        // and it is held at the -30 limit.
        Host.Frame();
        Assert.Equal(10, Wheel("WheelFL").steerAngle, 3);
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Host.Frame();
        Assert.Equal(-30, Wheel("WheelFR").steerAngle);
    }

    [Fact]
    public void KeyboardCarDrivesOnTheAxes()
    {
        Play(1);
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", -0.5f);
        Host.Run(1);
        Assert.All(Get<PlayerCarKB5>("KBCar").ColliderWheels, w => Assert.True(w.motorTorque > 0));
        // Horizontal -0.5 gives -15 on both front wheels, half of the 30-degree limit the other
        // steering tests reach. The rear wheels do not steer.
        Assert.Equal(-15, Wheel("KBWheelFL").steerAngle);
        Assert.Equal(-15, Wheel("KBWheelFR").steerAngle);
        Assert.Equal(0, Wheel("KBWheelRL").steerAngle);
        Assert.True(Find("KBCar").transform.position.z > 0);
    }

    [Fact]
    public void FollowCameraOrbitsZoomsAndSwings()
    {
        Play(1);
        var cam = Get<MainCam5>("MainCamera");
        var camera = Find("MainCamera").transform;
        // The camera starts 8 units from the car, 30 degrees up and behind it: 8 sin 30 = 4 up and
        // 8 cos 30 = 6.928 back.
        Assert.True((camera.position - new Vector3(0, 4, -6.928f)).magnitude < 0.05f);
        Host.Touch(0, TouchPhase.Began, new Vector2(400, 300));
        Host.Frame();
        Host.Touch(0, TouchPhase.Moved, new Vector2(450, 320));
        Host.Frame();
        // A drag of 50 px right and 20 px up is expected to give x 15 and y 24. That is 0.3 per
        // pixel, if y began at the 30 of the starting place.
        Assert.Equal(15, (float)Field(cam, "x"), 3);
        Assert.Equal(24, (float)Field(cam, "y"), 3);
        Host.Touch(0, TouchPhase.Began, new Vector2(300, 240));
        Host.Touch(1, TouchPhase.Began, new Vector2(500, 240));
        Host.Frame();
        Host.Touch(0, TouchPhase.Moved, new Vector2(250, 240));
        Host.Touch(1, TouchPhase.Moved, new Vector2(550, 240));
        Host.Frame();
        // Spreading two fingers from 200 to 300 px apart brings the camera in to an offset of z
        // -7.4.
        Assert.Equal(-7.4f, ((Vector3)Field(cam, "dirvector")).z, 3);

        Touch("Reverse", TouchPhase.Began);
        Host.Run(1.5f);
        // Reversing for 1.5 s swings the offset to positive z, in front of the car.
        Assert.True(((Vector3)Field(cam, "dirvector")).z > 0);
        // In front of the car too, spreading fingers stops at the nearest distance.
        Host.Touch(1, TouchPhase.Began, new Vector2(300, 240));
        Host.Touch(2, TouchPhase.Began, new Vector2(500, 240));
        // Twenty-five frames widen the spread by 10 px each, 250 px in all, and the offset is
        // expected to end exactly at z 4.
        for (int i = 1; i <= 25; i++)
        {
            Host.Frame();
            Host.Touch(1, TouchPhase.Moved, new Vector2(300 - 5 * i, 240));
            Host.Touch(2, TouchPhase.Moved, new Vector2(500 + 5 * i, 240));
        }
        Host.Frame();
        Assert.Equal(4, ((Vector3)Field(cam, "dirvector")).z);
        Touch("Reverse", TouchPhase.Ended);
        Host.Frame();
        Touch("Gas", TouchPhase.Began);
        Host.Run(3);
        // Driving forward for 3 s swings the camera back behind the car.
        Assert.True(((Vector3)Field(cam, "dirvector")).z < 0);
        Assert.True(camera.position.z < Find("Car").transform.position.z);

        cam.changetarget(Find("KBCar").transform, Get<Rigidbody>("KBCar"), 6, false);
        Assert.Equal(new Vector3(0, 0, -6), (Vector3)Field(cam, "dirvector"));
        Assert.Equal(16, (int)Field(cam, "MaxPinchZoomDist"));
    }

    [Fact]
    public void TimerShowsMinutesAndSeconds()
    {
        Play(1, 2.02f);
        // 2.02 s shows as two-digit minutes and seconds around a spaced colon.
        Assert.Equal("00 : 02", Get<TextMesh>("Timer").text);
    }

    [Fact]
    public void LevelTimeStopsWhenTheMenuOpens()
    {
        Play(1, 2.02f);
        var pause = Get<PauseMenuButton5>("PauseButton");
        Assert.Equal(0, pause.Minutes);
        Assert.Equal(2.02f, pause.Seconds, 2);
        // Sixty more seconds carry into Minutes and leave Seconds as it was, so Seconds counts
        // within a minute.
        Host.Run(60);
        Assert.Equal(1, pause.Minutes);
        Assert.Equal(2.02f, pause.Seconds, 2);
        Hit("Finish");
        // Once the finish opens the menu, the clock stands still.
        Host.Run(1);
        Assert.Equal(2.02f, pause.Seconds, 2);
    }

    [Fact]
    public void HazardLightsBlinkAndEndOff()
    {
        Play(1);
        Hit("HazardCar");
        Assert.True(Find("Indicators").activeSelf);
        Assert.True(Get<AudioSource>("HazardCar").isPlaying);
        Host.Run(0.52f);
        Assert.False(Find("Indicators").activeSelf);
        Host.Run(0.5f);
        Assert.True(Find("Indicators").activeSelf);
        // Four more seconds end the blinking with the indicators off.
        Host.Run(4);
        Assert.False(Find("Indicators").activeSelf);
    }

    [Fact]
    public void MiniMapFollowsTheCar()
    {
        Play(1);
        Touch("Gas", TouchPhase.Began);
        Host.Run(1);
        Assert.True(Find("Car").transform.position.z > 0);
        Assert.Equal(Find("Car").transform.position, Find("MiniMap").transform.position);
        Assert.Equal(Find("Car").transform.forward, Find("MiniMap").transform.forward);
    }

    [Fact]
    public void PedalPicturesFitTheScreen()
    {
        // At each size the pictures are square. Gas and Brake share an x with Gas higher, and
        // Reverse shares Brake's y further left.
        foreach (var (width, height, size, gas, reverse, brake) in new[] {
            (480, 320, 100, (410, 100), (330, 20), (410, 20)),
            (1920, 1080, 360, (1670, 300), (1420, 40), (1670, 40)) })
        {
            Host.Reset();
            (Screen.width, Screen.height) = (width, height);
            Host.Load(1);
            Host.Frame();
            Assert.Equal(new Rect(gas.Item1, gas.Item2, size, size), Get<GUITexture>("GasPicture").pixelInset);
            Assert.Equal(new Rect(reverse.Item1, reverse.Item2, size, size), Get<GUITexture>("ReversePicture").pixelInset);
            Assert.Equal(new Rect(brake.Item1, brake.Item2, size, size), Get<GUITexture>("BrakePicture").pixelInset);
        }
    }

    /// <summary>Finishes the level as if it took the given seconds.</summary>
    static void Finish(int seconds)
    {
        var pause = Get<PauseMenuButton5>("PauseButton");
        (pause.Minutes, pause.Seconds) = (seconds / 60, seconds % 60);
        Hit("Finish");
    }

    [Fact]
    public void StarsFollowTheTimeBands()
    {
        // Level 5's bands are 30 s for three stars, 45 s for two and 51 s for one. Each result is
        // also stored under "Level 5".
        foreach (var (seconds, stars) in new[] { (30, 3), (45, 2), (51, 1) })
        {
            Play(5);
            Finish(seconds);
            Assert.True(Find("Star" + stars).activeSelf);
            Assert.Equal(stars, PlayerPrefs.GetInt("Level 5"));
        }
        // A stored three stars is kept after a slower finish.
        Host.Load(5);
        Host.Run(0.1f);
        PlayerPrefs.SetInt("Level 5", 3);
        Finish(51);
        Assert.True(Find("Star1").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Level 5"));
    }

    [Fact]
    public void LevelCompleteCountsProgressOnceAndUnlocks()
    {
        Play(13);
        Finish(10);
        Assert.Equal(1, PlayerPrefs.GetInt("Mode2Prog"));
        // Loading without Reset keeps PlayerPrefs, so a second finish of level 13 leaves Mode2Prog
        // at the 1 already counted.
        Host.Load(13);
        Host.Run(0.1f);
        Finish(10);
        Assert.Equal(1, PlayerPrefs.GetInt("Mode2Prog"));
        Assert.False(PlayerPrefs.HasKey("Level 14"));
        // With Level 14 not yet stored, Next opens the ads menu and loads nothing within 0.5 s.
        Tap("Next");
        Assert.True(Find("AdsMenu").activeSelf);
        Assert.Empty(Logged(0.5f));

        Play(11);
        Finish(10);
        // Finishing level 11 stores Level 12 with 0 stars, and the -1 default shows that the key
        // exists.
        Assert.Equal(0, PlayerPrefs.GetInt("Level 12", -1));
        // A press alone is enough, and the load shows up in the frames Logged runs.
        Touch("Next", TouchPhase.Began);
        Assert.Equal(new[] { "scene 12 Level 12" }, Logged(0.3f));
        // This finish is in level 12, just loaded, so Replay loads scene 12 again.
        Finish(10);
        Touch("Replay", TouchPhase.Began);
        Assert.Equal(new[] { "scene 12 Level 12" }, Logged(0.3f));
        Finish(10);
        Touch("Home", TouchPhase.Began);
        Assert.Equal(new[] { "scene 0 Menu" }, Logged(0.3f));

        // After level 29, Next goes to the menu.
        Play(29);
        Finish(10);
        Touch("Next", TouchPhase.Began);
        Assert.Equal(new[] { "scene 0 Menu" }, Logged(0.3f));
    }

    [Fact]
    public void AdPopupInALevel()
    {
        Play(12);
        Finish(10);
        Tap("Next");
        // Offline, WatchAds shows the error at once, with no loading sign.
        Host.Online = false;
        Tap("WatchAds");
        Assert.True(Find("Error").activeSelf);
        Assert.False(Find("Loading").activeSelf);
        Tap("CloseAds");
        Assert.True(Find("AdsMenu").activeSelf);
        Tap("ErrorClose");
        Assert.False(Find("Error").activeSelf);

        // A release build on iOS starts the ads with the iOS game ID, out of test mode; with no
        // ad ready, the loading sign gives way to the error box.
        Host.Online = true;
        Application.platform = RuntimePlatform.IPhonePlayer;
        Debug.isDebugBuild = false;
        Host.AdAvailable = false;
        Tap("WatchAds");
        Assert.Equal("ads YOUR_IOS_GAME_ID", Host.Log[^1]);
        Assert.True(Find("Loading").activeSelf);
        // The loading sign is given up to 10 s to make way for the error box.
        Host.Run(10);
        Assert.True(Find("Error").activeSelf);
        Assert.False(Find("Loading").activeSelf);
        Tap("ErrorClose");
        Host.AdAvailable = true;
        // A skipped or failed ad shows the error and stores nothing for Level 13.
        foreach (var ending in new[] { UnityEngine.Advertisements.ShowResult.Skipped, UnityEngine.Advertisements.ShowResult.Failed })
        {
            Host.AdResult = ending;
            Tap("WatchAds");
            Assert.True(Find("Error").activeSelf);
            Assert.False(PlayerPrefs.HasKey("Level 13"));
            Tap("ErrorClose");
        }
        Host.AdResult = UnityEngine.Advertisements.ShowResult.Finished;
        // A finished ad closes the menu and stores Level 13 with 0 stars, so Next then loads it.
        Tap("WatchAds");
        Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
        Assert.False(Find("AdsMenu").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level 13", -1));
        Touch("Next", TouchPhase.Began);
        Assert.Equal(new[] { "scene 13 Level 13" }, Logged(0.3f));
    }

    [Fact]
    public void MenuButtonsMoveTheCameraQuitAndOpenLinks()
    {
        Play(0, 0.1f);
        Touch("ToMode1", TouchPhase.Began);
        Host.Frame();
        // Quit is pressed while the camera travels to Mode 1 and is expected to log nothing.
        Touch("Quit", TouchPhase.Began);
        Assert.Equal(new string[0], Logged(2.5f));
        Assert.Equal(Find("Mode 1").transform.position, Find("MainCamera").transform.position);
        Tap("Back1");
        Host.Run(2.5f);
        Assert.Equal(Find("Home").transform.position, Find("MainCamera").transform.position);
        // Each button is tapped in turn, and the log holds one line for each, in order.
        foreach (var button in new[] { "Rate", "Facebook", "Twitter", "Quit" }) Tap(button);
        // Each line is cut just after its first ".com/", so only the site part is compared.
        Assert.Equal(new[] { "url https://play.google.com/", "url https://www.facebook.com/", "url https://twitter.com/", "quit" },
            Host.Log.Select(line => line == "quit" ? line : line[..(line.IndexOf(".com/") + 5)]));
    }

    [Fact]
    public void LevelButtonsShowStarsLocksAndAds()
    {
        Host.Reset();
        PlayerPrefs.SetInt("Level 1", 3);
        // This sets Mode2Prog to 1 with only Level 1 stored. Level 2 stays locked, Level 13 is
        // open with no stars, Level 14 waits behind an ad and Level 15 is locked.
        PlayerPrefs.SetInt("Mode2Prog", 1);
        Host.Load(0);
        Host.Frame();
        Assert.True(Find("Level 1 Stars3").activeSelf);
        Assert.False(Find("Level 1 Lock").activeSelf);
        Assert.True(Find("Level 2 Lock").activeSelf);
        Assert.True(Find("Level 13 Stars0").activeSelf);
        Assert.True(Find("Level 14 Ad").activeSelf);
        Assert.False(Find("Level 14 Lock").activeSelf);
        Assert.True(Find("Level 15 Lock").activeSelf);

        Tap("ToMode2");
        // 4.5 s lets the camera move to mode 2 before the level taps.
        Host.Run(4.5f);
        // A locked level does not open the ads menu, but the ad-marked one does. A watched ad then
        // clears the mark and stores the level with 0 stars.
        Tap("Level 15");
        Assert.False(Find("AdsMenu").activeSelf);
        Tap("Level 14");
        Assert.True(Find("AdsMenu").activeSelf);
        Tap("WatchAds");
        Assert.False(Find("AdsMenu").activeSelf);
        Assert.False(Find("Level 14 Ad").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level 14", -1));
        Touch("Level 14", TouchPhase.Began);
        Assert.Equal(new[] { "scene 14 Level 14" }, Logged(0.3f));
    }

    [Fact]
    public void SettingsChooseSteeringAndMute()
    {
        Play(0, 0.1f);
        Tap("ToSettings");
        Host.Run(2.5f);
        // Steer2 moves the tick from Tick0 to Tick2 and saves SteerID 2.
        Tap("Steer2");
        Assert.True(Find("Tick2").activeSelf);
        Assert.False(Find("Tick0").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("SteerID"));
        // Mute toggles: the first tap sets the volume to 0 and shows Tick4, and the second
        // restores 1 and hides it.
        Tap("Mute");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Find("Tick4").activeSelf);
        Tap("Mute");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Find("Tick4").activeSelf);
    }

    [Fact]
    public void MenuStartsTheAdsOnlyWhenOnline()
    {
        Play(0, 0.1f);
        Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
        Host.Reset();
        // Going offline before Load keeps the ads from starting in the menu.
        Host.Online = false;
        Host.Load(0);
        Host.Run(0.1f);
        Assert.False(UnityEngine.Advertisements.Advertisement.isInitialized);
        Host.Reset();
        // The platform and build type set after Reset and before Load decide the game ID logged
        // when the ads start.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Debug.isDebugBuild = false;
        Host.Load(0);
        Host.Run(0.1f);
        Assert.Equal("ads YOUR_IOS_GAME_ID", Host.Log[^1]);
    }

    [Fact]
    public void SocialButtonsFitTheScreen()
    {
        Host.Reset();
        (Screen.width, Screen.height) = (1920, 1080);
        Host.Load(0);
        // The touch is acted on in the frames Logged runs, after the log is cleared, so the link
        // line still counts.
        Host.Touch(0, TouchPhase.Began, new Vector2(1680, 90));
        Assert.Equal(new[] { "url http://www.facebook.com/pages/SampleStudio/100000000000000" }, Logged(0.02f));
        Assert.True(Get<AudioSource>("Social").isPlaying);
        (Screen.width, Screen.height) = (800, 450);
        // After the screen shrinks and the menu loads again, this point is expected to miss the
        // button.
        Host.Load(0);
        Host.Touch(0, TouchPhase.Began, new Vector2(615, 65));
        Assert.Empty(Logged(0.02f));
    }
}
