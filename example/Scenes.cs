// Plays the engine's part that Unity's scene files would: builds the main menu and the level scenes
// from the game's scripts, each on its own object with its fields wired as the scripts expect.
using UnityEngine;

public static class Scenes
{
    /// <summary>Adds the menu as build index 0 and "Level 1" to "Level 29" as indices 1 to 29.</summary>
    public static void Register()
    {
        // The menu is added first, so it gets build index 0 and Level n gets index n.
        Host.AddScene("Menu", Menu);
        for (int n = 1; n <= 29; n++)
        {
            // Each lambda needs its own copy. A for loop has one shared variable, so capturing n
            // directly would make every scene build Level(30), the value n has after the loop
            // ends.
            int level = n;
            Host.AddScene("Level " + n, () => Level(level));
        }
    }

    /// <summary>Where an object shows on the screen through the scene's touch camera, or null when it is off the screen.</summary>
    public static Vector2? ScreenPoint(GameObject target)
    {
        // The menu's buttons are seen through MainCamera, and a level's touch controls through
        // ControlsCam.
        bool menu = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0;
        var point = Host.Find(menu ? "MainCamera" : "ControlsCam").GetComponent<Camera>().WorldToScreenPoint(target.transform.position);
        // Points on the edge count as on the screen. The depth is dropped. For example, with an
        // unrotated camera, orthographicSize 5 and an 800 x 480 screen, a pixel is 10/480 units. A
        // point 7 units right of the camera and 3 below maps to (736, 96).
        return point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height ? null : (Vector2)point;
    }

    /// <summary>
    /// The position is local to the parent, or to the world when the parent is null. The object is
    /// shown or hidden only after it has been placed. Physics.Raycast skips hidden objects, so
    /// their colliders cannot be touched.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z, bool shown = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(shown);
        return made;
    }

    static Collider WithCollider(string name, Transform parent, float x, float y, float z, float size = 1, string tag = "Untagged")
    {
        // The object is always created shown. A caller that wants it hidden must call SetActive
        // itself afterwards.
        var collider = Make(name, parent, x, y, z).AddComponent<Collider>();
        collider.size = new Vector3(size, size, size);
        collider.tag = tag;
        return collider;
    }

    static Animation Animated(Collider button)
    {
        var animation = button.gameObject.AddComponent<Animation>();
        // The stub Animation draws nothing. The scripts wait out this 0.2 s length themselves
        // after Play.
        animation.clip = new AnimationClip { length = 0.2f };
        return animation;
    }

    static AudioSource Sound(GameObject owner, float length, bool loop = false)
    {
        var sound = owner.AddComponent<AudioSource>();
        // For a sound that does not loop, the clip's length decides how long isPlaying stays true
        // after Play. A looping sound plays until Stop.
        sound.clip = new AudioClip { name = owner.name, length = length };
        sound.loop = loop;
        return sound;
    }

    /// <summary>Four wheel colliders (front left, front right, rear left, rear right) and their visual wheels.</summary>
    static (WheelCollider[], Transform[]) Wheels(GameObject car, string prefix)
    {
        // The corner order fixes the indices: 0 and 1 are the front wheels, 2 and 3 the rear.
        string[] corners = { "FL", "FR", "RL", "RR" };
        var colliders = new WheelCollider[4];
        var models = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Even indices go on the left and odd ones on the right. Indices below 2 go to the
            // front. For example, i = 3 gives x 0.8, z -1.3, the rear right.
            float x = i % 2 == 0 ? -0.8f : 0.8f, z = i < 2 ? 1.3f : -1.3f;
            // The wheels are children of the car, so Host's physics step finds them under its
            // Rigidbody. Their radius sets both the push from the torque and the rpm. At 5
            // units/s, rpm = 5 / (2π · 0.4) · 60 ≈ 119.4.
            colliders[i] = Make(prefix + "Wheel" + corners[i], car.transform, x, 0, z).AddComponent<WheelCollider>();
            colliders[i].radius = 0.4f;
            // The visual wheels are separate objects at the same places, with no collider.
            models[i] = Make(prefix + "Model" + corners[i], car.transform, x, 0, z).transform;
        }
        return (colliders, models);
    }

    /// <summary>The rewarded-ad popup, hidden, in front of the touch camera.</summary>
    static ShowAdsMenu5 AdsMenu(Camera cam)
    {
        // The popup is parented to the camera, 2 units along it, and starts hidden.
        var menu = Make("AdsMenu", cam.transform, 0, 0, 2, false);
        var ads = menu.AddComponent<ShowAdsMenu5>();
        ads.ThisMenu = menu;
        ads.ControlsCam = cam;
        ads.WatchAdsButtColl = WithCollider("WatchAds", menu.transform, -1.5f, -2, 0);
        ads.ThisMenuCloseButtColl = WithCollider("CloseAds", menu.transform, 1.5f, -2, 0);
        ads.LoadingSign = Make("Loading", menu.transform, 0, -1, 0, false);
        ads.ErrorMsgSign = Make("Error", menu.transform, 0, 1, 0, false);
        // The close button is a child of the hidden error sign, so raycasts reach it only while
        // that sign is shown.
        ads.ErrorMsgSignCloseButtColl = WithCollider("ErrorClose", ads.ErrorMsgSign.transform, 0, -3, -0.5f);
        return ads;
    }

    public static void Level(int number)
    {
        // The HUD hangs under this camera at height 100. Rays cast from it through the screen pass
        // well above the level's objects near height 0.
        var controlsCam = Make("ControlsCam", null, 0, 100, 0).AddComponent<Camera>();
        var hud = controlsCam.transform;
        var pedals = Make("Pedals", hud, 0, 0, 5, false);
        // The order is Gas, Reverse, Brake. The same array feeds both Pedals and PedalsColl, so
        // index i names the same pedal in both.
        Collider[] pedalColliders = { WithCollider("Gas", pedals.transform, 7, -3, 0), WithCollider("Reverse", pedals.transform, 4, -3, 0), WithCollider("Brake", pedals.transform, 5.5f, -3, 0) };

        var car = Make("Car", null, 0, 0, 0);
        car.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4);
        var body = car.AddComponent<Rigidbody>();
        // Mass divides the wheel torque in the physics step. With motorTorque 100, each wheel adds
        // 100 / 0.4 / 100 · 0.02 = 0.05 units/s per frame, so four wheels add 0.2.
        body.mass = 100;
        var player = car.AddComponent<PlayerCar5>();
        (player.ColliderWheels, player.VisualWheels) = Wheels(car, "");
        // The front pair, indices 0 and 1, is shared by all four steering controls.
        var front = new[] { player.ColliderWheels[0], player.ColliderWheels[1] };
        var reverseLight = Make("ReverseLight", car.transform, 0, 0.5f, -2, false);
        player.ThisRigidBody = body;
        player.ControlsCam = controlsCam;
        player.smoke = Make("Smoke", car.transform, 0, 0, -2.2f).AddComponent<ParticleSystem>();
        player.Pedals = System.Array.ConvertAll(pedalColliders, c => c.transform);
        player.PedalsColl = pedalColliders;
        player.Lights = new[] { reverseLight, reverseLight, Make("BrakeLight", car.transform, 0, 0.7f, -2, false) };
        player.MaxSteerAngle = 30;
        player.VeichleSound = Sound(Make("EngineSound", car.transform, 0, 0, 0), 2, true);
        player.EngineStartSound = Sound(Make("StartSound", car.transform, 0, 0, 0), 1);
        player.ReverseSound = Sound(Make("ReverseSound", car.transform, 0, 0, 0), 1, true);
        player.CollisionSound = Sound(Make("CrashSound", car.transform, 0, 0, 0), 0.5f);
        player.DamageTextures = new GameObject[4];
        // Life1 to Life4 run along the top left of the HUD at x -7.5, -6.5, -5.5 and -4.5, and
        // start shown.
        for (int i = 0; i < 4; i++) player.DamageTextures[i] = Make("Life" + (i + 1), hud, -7.5f + i, 4.3f, 5);
        player.AllPedalsObject = pedals;

        // Steering controls in the order of the settings screen, each hidden until the car starts.
        var joystick = Make("Joystick", hud, -5, -3, 5, false);
        var stick = joystick.AddComponent<Joystick5>();
        joystick.AddComponent<SetThumbPos5>();
        // The thumb is the joystick's only collider. The bar gets a Renderer instead, and its 4 x
        // 0.4 x 0.1 size gives the bar's bounds.
        stick.thumbcoll = WithCollider("Thumb", joystick.transform, 0, 0, -0.1f, 1.2f);
        stick.thumb = stick.thumbcoll.transform;
        stick.bar = Make("Bar", joystick.transform, 0, 0, 0).transform;
        stick.barRenderer = stick.bar.gameObject.AddComponent<Renderer>();
        stick.barRenderer.size = new Vector3(4, 0.4f, 0.1f);
        stick.cam = controlsCam;
        stick.WheelsToSteer = front;
        stick.PlayerCarScript = player;

        // All the steering controls sit around the same HUD spot. Hidden ones are skipped by
        // raycasts, so only a shown one takes touches.
        var buttons = Make("SteerButtons", hud, -5, -3, 5, false).AddComponent<SteerButtons5>();
        buttons.leftbuttoncoll = WithCollider("Left", buttons.transform, -1.5f, 0, 0, 1.2f);
        buttons.leftbutton = buttons.leftbuttoncoll.transform;
        buttons.rightbuttoncoll = WithCollider("Right", buttons.transform, 1.5f, 0, 0, 1.2f);
        buttons.rightbutton = buttons.rightbuttoncoll.transform;
        buttons.nextcam = controlsCam;
        buttons.WheelsToSteer = front;
        buttons.PlayerCarScript = player;

        var wheelCollider = WithCollider("SteerWheel", hud, -5, -2.5f, 5, 3);
        // WithCollider always makes a shown object, so the wheel is hidden here afterwards.
        wheelCollider.gameObject.SetActive(false);
        var steerWheel = wheelCollider.gameObject.AddComponent<SteerWheel5>();
        steerWheel.SteerWheel = wheelCollider.transform;
        steerWheel.SteerWheelColl = wheelCollider;
        steerWheel.ControlsCam = controlsCam;
        steerWheel.WheelsToSteer = front;
        steerWheel.PlayerCarScript = player;

        var tilt = Make("Tilt", hud, -5, -3, 5, false).AddComponent<TiltControl5>();
        tilt.WheelsToSteer = front;
        tilt.PlayerCarScript = player;
        // The array order is joystick, buttons, wheel, tilt.
        player.AllSteerObjects = new[] { joystick, buttons.gameObject, wheelCollider.gameObject, tilt.gameObject };

        var follow = Make("MainCamera", null, 0, 3, -8);
        follow.AddComponent<Camera>();
        var mainCam = follow.AddComponent<MainCam5>();
        mainCam.FreeMode = true;
        mainCam.target = car.transform;
        mainCam.targetRB = body;
        mainCam.ControlsCam = controlsCam;
        mainCam.maincamT = follow.transform;

        var timer = Make("Timer", hud, 0, 4.5f, 5);
        // The timer script and the TextMesh it writes to are on one object.
        timer.AddComponent<Timer5>().Timer = timer.AddComponent<TextMesh>();
        // PauseMenuButton5 counts minutes and seconds each frame until OtherMenuActive is set. The
        // level-complete menu gets it below.
        var pause = Make("PauseButton", hud, 7.5f, 4.5f, 5).AddComponent<PauseMenuButton5>();

        // The menu sits at depth 4, one unit nearer the camera than the HUD at 5. It starts
        // hidden.
        var menu = Make("LevelCompMenu", hud, 0, 0, 4, false);
        player.LevelCompMenu = menu;
        var complete = menu.AddComponent<LevelCompMenu5>();
        complete.AllStars = new GameObject[3];
        // The three stars sit at x -1, 0 and 1, all hidden.
        for (int i = 0; i < 3; i++) complete.AllStars[i] = Make("Star" + (i + 1), menu.transform, i - 1, 2, 0, false);
        complete.ControlsCam = controlsCam;
        // Only level 29 is marked as the last level.
        complete.LastLevel = number == 29;
        complete.ButtonSound = Sound(menu, 0.3f);
        complete.NextLevButtColl = WithCollider("Next", menu.transform, 2.5f, 0, 0, 1.5f);
        complete.NextLevButtAnimation = Animated(complete.NextLevButtColl);
        complete.ReplayButtColl = WithCollider("Replay", menu.transform, 0, 0, 0, 1.5f);
        complete.ReplayButtAnimation = Animated(complete.ReplayButtColl);
        complete.HomeButtColl = WithCollider("Home", menu.transform, -2.5f, 0, 0, 1.5f);
        complete.HomeButtAnimation = Animated(complete.HomeButtColl);
        complete.PauseMenuButtScript = pause;
        // The ads popup and the level-complete menu are linked both ways: each holds the other.
        var ads = AdsMenu(controlsCam);
        ads.LevCompMenuScript = complete;
        complete.ShowAdsMenu = ads.gameObject;

        // Wall, AlarmCar, HazardCar and Finish are root objects at ground level. They are found by
        // the tag on their collider.
        WithCollider("Wall", null, 0, 0, -12, 4, "Damage");
        // The alarm object hangs one unit above AlarmCar, with its own sound and hidden lights.
        var alarm = Make("Alarm", WithCollider("AlarmCar", null, -6, 0, 5, 3, "alarm").transform, 0, 1, 0);
        Sound(alarm, 3);
        Make("AlarmLights", alarm.transform, 0, 0, 0, false);
        var hazard = WithCollider("HazardCar", null, 6, 0, 5, 3).gameObject.AddComponent<HazrdLights5>();
        hazard.IndicatorsObject = Make("Indicators", hazard.transform, 0, 0.5f, 0, false);
        hazard.AlarmSound = Sound(hazard.gameObject, 2);
        WithCollider("Finish", null, 0, 0, 20, 4, "levcomppoint");

        // The "KB" prefix gives this car's wheels different names from the player car's. Host.Find
        // returns the first object with a name, so shared names would be ambiguous.
        var kbCar = Make("KBCar", null, 12, 0, 0);
        var keyboard = kbCar.AddComponent<PlayerCarKB5>();
        keyboard.ThisRigidBody = kbCar.AddComponent<Rigidbody>();
        keyboard.ThisRigidBody.mass = 100;
        (keyboard.ColliderWheels, keyboard.VisualWheels) = Wheels(kbCar, "KB");
        keyboard.GearRatio = new float[] { 2, 2, 3 };
        keyboard.VeichleSound = Sound(kbCar, 2, true);

        // The minimap object sits 30 units up and is given the player car as its target.
        var miniMap = Make("MiniMap", null, 0, 30, 0).AddComponent<FollowTransform>();
        miniMap.targetTransform = car.transform;
        miniMap.faceForward = true;

        var pictures = Make("PedalPictures", hud, 0, 0, 5).AddComponent<ChangeTexturesbuttons>();
        // Each picture is a 100 x 100 inset on its own child of PedalPictures.
        GUITexture Picture(string name)
        {
            var picture = Make(name, pictures.transform, 0, 0, 0).AddComponent<GUITexture>();
            picture.pixelInset = new Rect(0, 0, 100, 100);
            return picture;
        }
        pictures.gasPadal = Picture("GasPicture");
        pictures.reversePadal = Picture("ReversePicture");
        pictures.brakePadal = Picture("BrakePicture");
        pictures.gasPadalTexture = new Texture();
        pictures.reversePadalTexture = new Texture();
        pictures.brakePadalTexture = new Texture();
    }

    public static void Menu()
    {
        var cam = Make("MainCamera", null, 0, 0, -10).AddComponent<Camera>();
        // The screens "Mode 1", "Mode 2", "Mode 3", "Settings" and the home screen, side by side.
        float[] screenX = { 20, 40, 60, -20, 0 };
        // Names and x offsets share an index: Mode 1 to Mode 3 at 20, 40 and 60, Settings at -20,
        // and Home at 0.
        string[] screenNames = { "Mode 1", "Mode 2", "Mode 3", "Settings", "Home" };
        var menuObject = Make("Menu", null, 0, 0, 0);
        var menu = menuObject.AddComponent<MainMenu5>();
        menu.AllObjPosRef = new Transform[5];
        // AllObjPosRef uses the same indices, 0 to 4, at the camera's depth of -10.
        for (int i = 0; i < 5; i++) menu.AllObjPosRef[i] = Make(screenNames[i], null, screenX[i], 0, -10).transform;
        // A button's x is relative to its screen's offset. Every button is at depth -5 and gets a
        // 0.2 s animation.
        Collider Button(string name, int screen, float x, float y)
        {
            var button = WithCollider(name, null, screenX[screen] + x, y, -5);
            Animated(button);
            return button;
        }

        // The slots are: 0-3 the home buttons, 4-7 the Back buttons, 8-11 Quit, Rate, Facebook and
        // Twitter, and 12-40 levels 1 to 29 (11 + 29 = 40).
        menu.AllMenuObjects = new Collider[41];
        // The ad signs are indexed by menu index; only level buttons (12 and up) ever show one.
        menu.AdsLogos = new GameObject[41];
        string[] home = { "ToMode1", "ToMode2", "ToMode3", "ToSettings" };
        for (int i = 0; i < 4; i++)
        {
            // The home buttons go at x -6, -2, 2 and 6 on the Home screen. Back i+1 goes on screen
            // i, so Back4 is on Settings.
            menu.AllMenuObjects[i] = Button(home[i], 4, -6 + 4 * i, 2);
            menu.AllMenuObjects[4 + i] = Button("Back" + (i + 1), i, -7, 4);
        }
        // Above the social buttons that asim7menubutt draws along the bottom of the screen.
        menu.AllMenuObjects[8] = Button("Quit", 4, 6, -1);
        menu.AllMenuObjects[9] = Button("Rate", 4, -6, -1);
        menu.AllMenuObjects[10] = Button("Facebook", 4, -2, -1);
        menu.AllMenuObjects[11] = Button("Twitter", 4, 2, -1);
        for (int level = 1; level <= 29; level++)
        {
            // Each Mode screen holds 12 levels, in 4 columns by 3 rows. For example, level 14 is
            // slot 1 on Mode 2, at x = 40 - 5 + 3.3 = 38.3, y = 2. Level 29 is slot 4 on Mode 3,
            // at x = 55, y = -0.5.
            int slot = (level - 1) % 12;
            var button = Button("Level " + level, (level - 1) / 12, -5 + slot % 4 * 3.3f, 2 - slot / 4 * 2.5f);
            menu.AllMenuObjects[11 + level] = button;
            // Each level button gets four hidden children, Stars0 to Stars3, and a shown Lock
            // child.
            for (int stars = 0; stars < 4; stars++) Make($"Level {level} Stars{stars}", button.transform, 0, 0, 0, false);
            Make($"Level {level} Lock", button.transform, 0, 0, 0);
            var place = button.transform.position;
            // The ad sign is a root object at the button's world position, stored at the same
            // index as its button.
            menu.AdsLogos[11 + level] = Make($"Level {level} Ad", null, place.x, place.y, place.z, false);
        }

        menu.SettingMenuColliders = new Collider[5];
        menu.SettingMenuTickMarks = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Steer0 to Steer3 sit at x -25, -22, -19 and -16, y 1. Mute is index 4, so i % 4 puts
            // it at x -25, y -2. None of these are animated.
            menu.SettingMenuColliders[i] = WithCollider(i < 4 ? "Steer" + i : "Mute", null, screenX[3] - 5 + 3 * (i % 4), i < 4 ? 1 : -2, -5);
            menu.SettingMenuTickMarks[i] = Make("Tick" + i, menu.SettingMenuColliders[i].transform, 0, 0, 0, false);
        }
        menu.ButtonSound = Sound(menuObject, 0.3f);
        // The loading sign and the fade-in object hang in front of the camera, at 3 and 1, both
        // hidden.
        menu.LoadLevelSign = Make("LoadLevelSign", cam.transform, 0, 0, 3, false);
        menu.FadeInObject = Make("FadeIn", cam.transform, 0, 0, 1, false);
        menu.MainCam = cam;
        menu.MainCamT = cam.transform;
        // The same popup builder as in a level is used here. It is flagged as inside the main menu
        // and linked back to the menu.
        menu.ShowAdsMenuScript = AdsMenu(cam);
        menu.ShowAdsMenuScript.InsideMainMenu = true;
        menu.ShowAdsMenuScript.MainMenuScript = menu;
        menu.ShowAdsMenu = menu.ShowAdsMenuScript.gameObject;
        menu.ThisMenuScript = menu;

        var social = Make("Social", null, 0, 0, 0).AddComponent<asim7menubutt>();
        social.facebook = new Texture2D();
        social.twitter = new Texture2D();
        social.rate = new Texture2D();
        // The sound is added to the Social object but is not stored in any field here.
        Sound(social.gameObject, 0.3f);
    }
}
