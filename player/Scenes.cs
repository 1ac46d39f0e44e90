/*
 * Builds each scene's objects for Engine.Load, which calls Build with the scene index and keeps
 * Engine.building set meanwhile, so AddComponent and SetActive wake no script until Load activates
 * the new root objects afterwards. Make creates every object with a name, parent, tag, local
 * position and active state. Button puts a tk2dButton on an object and stores its target and
 * message name. Body, Hitbox and Tyre add a rigidbody, a tagged collider child or a renderer. The
 * race scene fills one trackGameObjects with the player vehicles, the rival, ten levels, ten paths
 * and the interface, and hands the same camera object to the finish and delivery scripts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SWS;
using UnityStandardAssets.Utility;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Builds each scene's objects in code, as the game's scenes hold them: blank placeholders with
/// the scripts, the names the scripts look up and the fields they reach through.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Checkpoints per race level: the player's row, then the rival's. Each entry is the vehicle tag
    /// to switch to, or tag:name for the checkpoints that the scripts know by name; the others are
    /// named pL_N and eL_N.
    /// </summary>
    static readonly string[][] Checkpoints =
    {
        new[] { "Tank Untagged Bike:BikeCam Bike:BikeTire", "Tank:TankRig Bike:BikeRig QuadBike:QuadBikeRig Truck" },
        new[] { "Plane Helicopter Truck:MonsterTruckReset QuadBike", "Bike:BikeTire QuadBike:Tire Helicopter Plane" },
    };

    public static void Build(int index)
    {
        // Only indices 0 to 3 build anything; any other index leaves an empty scene.
        switch (index)
        {
            case 0: MainMenu(); break;
            case 1: LevelPicker(); break;
            case 2: Race(); break;
            case 3: VehiclePicker(); break;
        }
    }

    /// <summary>
    /// Every object goes through here. The tag defaults to Untagged, and activity is set last,
    /// after parenting and position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name) { tag = tag };
        // Parenting comes before the position, so x, y and z are offsets from the parent rather
        // than world coordinates.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The button object is placed at y; its target and message name are stored on the tk2dButton,
    /// and the target's scripts must hold a method of that name to react.
    /// </summary>
    static GameObject Button(string name, GameObject target, string message, GameObject parent = null, float y = 0)
    {
        var go = Make(name, parent, y: y);
        var button = go.AddComponent<tk2dButton>();
        button.targetObject = target;
        button.messageName = message;
        return go;
    }

    static void MainMenu()
    {
        var menu = Make("MainMenuEffects");
        menu.AddComponent<MainMenuEffects>();
        Button("Play", menu, "playGame", y: -6);
        Button("RateUs", menu, "rateUs", y: -6);
        Make("logo");
        // The yes and no buttons sit inside MainBox, so their path is "MainBox/yes" and
        // "MainBox/no".
        var box = Make("MainBox", y: 15);
        Button("yes", menu, "yesfunc", box);
        Button("no", menu, "nofunc", box);
    }

    static void LevelPicker()
    {
        var picker = Make("LevelsEffects");
        var levels = picker.AddComponent<LevelsEffects>();
        // The parent must exist before the cards, which are parented under it as they are made.
        levels.parent = Make("levelCards");
        levels.levels = Enumerable.Range(1, 8).Select(i =>
        {
            // Eight cards spaced two units apart, card1 at x 0 through card8 at x 14, each holding
            // its own lock child.
            var card = Make("card" + i, levels.parent, x: 2 * (i - 1));
            Make("lock" + i, card);
            return card;
        }).ToArray();
        // Starts hidden; the bar is its child, so it shows only once the loading menu is turned
        // on.
        levels.loadingMenu = Make("loadingMenu", active: false);
        levels.bar = Make("bar", levels.loadingMenu);
        Make("bgSound").AddComponent<AudioSource>();
        Button("leftBtn", picker, "leftFunc");
        Button("rightBtn", picker, "rightFunc");
        Button("okBtn", picker, "btnLevel");
        Button("backBtn", picker, "back");
    }

    static void VehiclePicker()
    {
        var picker = Make("busSelection");
        var selection = picker.AddComponent<busSelection>();
        selection.locks = new[] { Make("lock1"), Make("lock2"), Make("lock3") };
        Make("busCam", z: -146);
        Button("leftBtn", picker, "leftBtnFunc");
        Button("rightBtn", picker, "rightBtnFunc");
        // The ok button is also kept on the script, which can reach it directly besides receiving
        // its message.
        selection.okBtn = Button("okBtn", picker, "level");
        Button("backBtn", picker, "moveBack");
    }

    /// <summary>
    /// Every body gets mass 1000, which makes an AddForce move its velocity a thousand times less
    /// than at mass 1. A kinematic body is never moved by the engine's frame, whatever its
    /// velocity.
    /// </summary>
    static Rigidbody Body(GameObject go, bool kinematic = false)
    {
        var body = go.AddComponent<Rigidbody>();
        body.mass = 1000;
        body.isKinematic = kinematic;
        return body;
    }

    /// <summary>
    /// The collider sits on a named child carrying the tag, Player for the player's vehicles and
    /// Enemy for the rival's.
    /// </summary>
    static GameObject Hitbox(string name, GameObject parent, string tag)
    {
        var go = Make(name, parent, tag);
        go.AddComponent<Collider>();
        return go;
    }

    /// <summary>
    /// The MeshRenderer lets the show command report the tyre's material alpha. Tyres made inactive
    /// stay hidden while their vehicle runs.
    /// </summary>
    static GameObject Tyre(string name, GameObject parent, bool active = true)
    {
        var go = Make(name, parent, active: active);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>The six player vehicles in playersModels order, each hidden until the race shows it.</summary>
    static GameObject[] PlayerVehicles(trackGameObjects track)
    {
        // The bike, quad bike and tank carry the gari tag and body on their root, unlike the
        // plane, helicopter and truck further down.
        var bike = Make("Bike", tag: "gari", active: false);
        Body(bike);
        bike.AddComponent<BikeControl>();
        track.originalBikeTyres = new[] { Tyre("BikeTyreFront", bike), Tyre("BikeTyreRear", bike) };
        // Only the normal tyres spin; the floating pair made next starts inactive.
        foreach (var tyre in track.originalBikeTyres) tyre.AddComponent<rotBikeTyres>();
        track.floatingBikeTyres = new[] { Tyre("FloatingTyreFront", bike, false), Tyre("FloatingTyreRear", bike, false) };
        Hitbox("BikeCollider", bike, "Player");

        var quad = Make("QuadBike", tag: "gari", active: false);
        Body(quad);
        Make("QuadBikeWheels", quad).AddComponent<rotRollerTyres>();
        Hitbox("QuadBikeCollider", quad, "Player");

        var tank = Make("Tank", tag: "gari", active: false);
        Body(tank);
        var hull = Make("TankHull", tank);
        hull.AddComponent<MeshRenderer>();
        // setMaterialTransparent sits on the hull, which has the renderer whose material it can
        // change.
        hull.AddComponent<setMaterialTransparent>();
        Hitbox("TankCollider", tank, "Player");

        var plane = Make("Plane", active: false);
        // For the plane and helicopter, the inactive root is a plain holder; the tag, body and
        // collider are on the child.
        var planeBody = Make("PlaneBody", plane, "gari");
        Body(planeBody);
        Hitbox("PlaneCollider", planeBody, "Player");

        var helicopter = Make("Helicopter", active: false);
        var helicopterBody = Make("HelicopterBody", helicopter, "gari");
        Body(helicopterBody);
        Hitbox("HelicopterCollider", helicopterBody, "Player");

        var truck = Make("Truck", active: false);
        // The truck nests one level deeper: Truck holds MonsterTruck (tagged gari), whose
        // MonsterBody child has the body and collider, beside the chassis, axles, lights and
        // wheels.
        var monster = Make("MonsterTruck", truck, "gari");
        Make("MonsterChassis", monster);
        Make("MonsterAxles", monster);
        var monsterBody = Make("MonsterBody", monster);
        Body(monsterBody);
        Hitbox("TruckCollider", monsterBody, "Player");
        Make("MonsterLights", monster);
        Make("MonsterWheels", monster);
        // The order here is the order of playersModels: bike 0, quad bike 1, tank 2, plane 3,
        // helicopter 4, truck 5.
        return new[] { bike, quad, tank, plane, helicopter, truck };
    }

    /// <summary>The rival: its vehicles in the child order that enemyCheckPoint switches between.</summary>
    static GameObject Rival(trackGameObjects track)
    {
        var rival = Make("enemyAI");
        // splineMove is added disabled, so at load it gets Awake but no OnEnable; that only comes
        // when a script enables it.
        rival.AddComponent<splineMove>().enabled = false;
        rival.AddComponent<correctRotation>();
        // Each rival vehicle is its own Enemy-tagged collider with a kinematic body, hidden at
        // first. Child indices follow this list: 0 QuadBikeAI, 1 BikeAI, 2 Car_Monster_group, 3
        // HelicopterAI, 4 PlaneAI, 5 Model_Misc_Tank2.
        foreach (var name in new[] { "QuadBikeAI", "BikeAI", "Car_Monster_group", "HelicopterAI", "PlaneAI", "Model_Misc_Tank2" })
            Body(Hitbox(name, rival, "Enemy"), true).gameObject.SetActive(false);
        // Child 1 is BikeAI, so this line must follow the loop above and must change if that list
        // is reordered.
        var bike = rival.transform.GetChild(1).gameObject;
        track.enemyOriginalBikeTyres = new[] { Tyre("EnemyTyreFront", bike), Tyre("EnemyTyreRear", bike) };
        track.enemyFloatingBikeTyres = new[] { Tyre("EnemyFloatingTyreFront", bike, false), Tyre("EnemyFloatingTyreRear", bike, false) };
        return rival;
    }

    /// <summary>A level object with its two rows of checkpoints, the first of each shown.</summary>
    static GameObject Level(int level)
    {
        // Levels with no row in Checkpoints share a fallback. For level 5 the player row is two
        // Untagged points p5_1 and p5_2, and the rival row is e5_1 tagged Bike and e5_2 tagged
        // QuadBike.
        var rows = level <= Checkpoints.Length ? Checkpoints[level - 1] : new[] { "Untagged Untagged", "Bike QuadBike" };
        // Every level starts hidden.
        var levelObject = Make("Level" + level, active: false);
        for (int row = 0; row < 2; row++)
        {
            var parent = Make(row == 0 ? "Points" : "EnemyPoints", levelObject);
            var entries = rows[row].Split(' ');
            for (int i = 0; i < entries.Length; i++)
            {
                var parts = entries[i].Split(':');
                // Level 1's player row gives p1_1 tagged Tank, p1_2 tagged Untagged, then BikeCam
                // and BikeTire, both tagged Bike.
                string name = parts.Length > 1 ? parts[1] : (row == 0 ? "p" : "e") + level + "_" + (i + 1);
                // Checkpoints are spaced 40 units apart along z, from z 40 for the first; only the
                // first of each row starts active.
                var point = Make(name, parent, parts[0], i == 0, z: 40 * (i + 1));
                // Player checkpoints carry countPoints and rival ones enemyCheckPoint; both are
                // started before OnTriggerEnter when the touch command hits them.
                if (row == 0) point.AddComponent<countPoints>();
                else point.AddComponent<enemyCheckPoint>();
            }
        }
        return levelObject;
    }

    static void Race()
    {
        var trackObject = Make("Track");
        var track = trackObject.AddComponent<trackGameObjects>();
        Make("bgSound").AddComponent<AudioSource>();
        Make("pointSound").AddComponent<AudioSource>();
        // The track is passed in so the vehicle builders can also fill its tyre arrays.
        track.playersModels = PlayerVehicles(track);
        track.enemyAI = Rival(track);
        // levelB[0] is Level1 through levelB[9] as Level10, and enemyAIPath uses the same
        // indexing, Path1 to Path10.
        track.levelB = Enumerable.Range(1, 10).Select(Level).ToArray();
        track.enemyAIPath = Enumerable.Range(1, 10).Select(i =>
        {
            var path = Make("Path" + i);
            // Each path has three waypoints at x 2 and z 50, 100 and 150, made before PathManager
            // is added so they are its children by then.
            for (int w = 1; w <= 3; w++) Make("wp" + w, path, x: 2, z: 50 * w);
            return path.AddComponent<PathManager>();
        }).ToArray();

        var rccCam = Make("rccCam", active: false);
        rccCam.AddComponent<SmoothFollow>();
        track.rccCam = rccCam;
        track.rccCanvas = Make("rccCanvas", active: false);
        // The canvas order is plane, helicopter, truck; the helicopter controls go under index 1,
        // so they show only with that canvas.
        track.canvases = new[] { Make("planeCanvas", active: false), Make("helicopterCanvas", active: false), Make("truckCanvas", active: false) };
        foreach (var part in new[] { "heliUp", "heliDown", "heliTurn", "heliTilt" }) Make(part, track.canvases[1]);
        track.planeThrotle = Make("planeThrotle");
        track.planeThrotle.AddComponent<InputAxisScrollbar>();
        track.bikeReposeButton = Button("bikeReposeButton", trackObject, "changeBusPos");
        // The repose button is hidden only after Button has made it, since Button always creates
        // active objects.
        track.bikeReposeButton.SetActive(false);
        track.dust = Make("dust", active: false);
        track.fadeImg = Make("fadeImg", active: false);
        // The fade image starts black with alpha 0, fully transparent.
        track.fadeImg.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        track.startCountObj = Make("startCountObj", active: false);
        track.raceAnimations = new[] { Make("raceIntro", active: false) };
        track.timetxt = Make("timetxt").AddComponent<tk2dTextMesh>();

        var bus = Make("Bus", x: 10);
        Body(bus);
        track.bus = bus;
        // col is the bus's collider, on a Player-tagged child with the name given here.
        track.col = Hitbox("Colliders(Clone)", bus, "Player").GetComponent<Collider>();

        var parking = Make("PakingPoint", z: 300);
        // The finish script gets the track object and the camera; the delivery point below gets
        // the same camera object.
        var finish = parking.AddComponent<collisionDetector>();
        finish.track = trackObject;
        finish.rcccam = rccCam;
        // The confetti is hidden inside winEffect, which is active, so turning the confetti on
        // alone shows it.
        Make("confetti", Make("winEffect", parking), active: false);
        finish.stars = new[] { Make("star1", parking, active: false), Make("star2", parking, active: false), Make("star3", parking, active: false) };
        // Twelve hurdles, hurdle0 to hurdle11, all hidden; index 7 also gets a visible load child
        // and a hidden crane child.
        finish.levelHurdle = Enumerable.Range(0, 12).Select(i => Make("hurdle" + i, active: false)).ToArray();
        Make("hurdle7Load", finish.levelHurdle[7]);
        Make("hurdle7Crane", finish.levelHurdle[7], active: false);
        // finalPoint faces along world x, turned 90 degrees about y.
        Make("finalPoint", z: 200).transform.eulerAngles = new Vector3(0, 90, 0);

        var delivery = Make("DeliveryPoint", z: 120).AddComponent<deliveryPoint>();
        delivery.rcccam = rccCam;
        delivery.buildingFire = Make("buildingFire", active: false);
        delivery.firstAccident = Make("firstAccident", active: false);

        Make("water", x: 30).AddComponent<waterGameOver>();
        Make("tankRot", x: -30).AddComponent<tankRot>();
        Make("dest").AddComponent<LoopRotate>();
        Make("spinner").AddComponent<LoopRotate>();
        Make("arrow", x: 80).AddComponent<ArrowLookAt>();

        // These buttons target the Track object, whose only script is trackGameObjects, so their
        // messages reach that script.
        Button("pause", trackObject, "pausetime", y: 15);
        Button("Resume", trackObject, "resumefunc", y: 20);
        Make("Timer", y: 1.43f);
        // Both panels hold buttons named replay and menu, so "menu" alone finds GameOver's first;
        // "Crashed/menu" reaches the other.
        foreach (var panel in new[] { "GameOver", "Crashed" })
        {
            var box = Make(panel, y: 20);
            Button("replay", trackObject, "replayfunc", box);
            Button("menu", trackObject, "menufunc", box);
        }
        var complete = Make("LevelComplete", y: 20);
        Button("next", trackObject, "nextfunc", complete);
        // This menu button sends menufunc1, not the menufunc of the two panels above.
        Button("menu", trackObject, "menufunc1", complete);
        Make("Congrats", y: 20);
        Make("tag1");
        Button("soundOnBtn", trackObject, "soundOn");
        Button("soundOffBtn", trackObject, "soundOff");
        Button("steerBtn", trackObject, "steering");
        Button("arrowBtn", trackObject, "Arrows");
        // This quit box reuses the main menu's MainBox name; only the race scene's one exists
        // while it is loaded, and its buttons target Track.
        var quitBox = Make("MainBox", y: 20);
        Button("yes", trackObject, "yesfunc", quitBox);
        Button("no", trackObject, "nofunc", quitBox);
    }
}
