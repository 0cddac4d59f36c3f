// The player's prefabs, as the Unity project held them: one tile prefab per TileType name (with
// "_Vertical" where the tile looks different upright), the robot with its arm and hand, the
// persistent singletons, the battery charge, the solver's tile label (its collider takes the
// pointer), the editor's sprite button and one animated prop, a turning fan.
using Assets.Scripts.Enumerators;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register must run before any scene is loaded. BatteryCharge, TileLabel and SpriteButton stay
/// null until then, and the scene builders read them.
/// </summary>
public static class Prefabs
{
    public static GameObject BatteryCharge;
    public static GameObject TileLabel;
    public static GameObject SpriteButton;

    public static void Register()
    {
        Tile(TileType.Wall, "Wall");
        Tile(TileType.Box, "Box");
        Tile(TileType.OneWayBox, "OneWayBox");
        // The path is built from the type name and the suffix, giving
        // Prefabs/Tiles/OneWayBox_Vertical. This is the upright variant of OneWayBox, drawn with
        // its own sprite.
        Tile(TileType.OneWayBox, "OneWayBox_Vertical", "_Vertical");
        Tile(TileType.TaxiBox, "TaxiBox");
        Tile(TileType.TankBox, "TankBox");
        Tile(TileType.TankBox, "TankBox_Vertical", "_Vertical");
        Tile(TileType.MagneticBox, "MagneticBox");
        // These paths do not follow the TileType pattern: each one names its own builder, and
        // Player builds the robot.
        Resources.RegisterPrefab("Prefabs/Tiles/HandBreakerBox", HandBreaker);
        Resources.RegisterPrefab("Prefabs/Tiles/Exit", Exit);
        Resources.RegisterPrefab("Prefabs/Tiles/Player", Robot);
        Resources.RegisterPrefab("Prefabs/Singletons/LoadingScreenBehaviour", LoadingScreen);
        Resources.RegisterPrefab("Prefabs/Singletons/MusicManager", Music);
        Resources.RegisterPrefab("Prefabs/AnimatedProps/Shared/Fan", () =>
        {
            var fan = B.Go("Fan");
            fan.SpriteRenderer("Fan");
            fan.Add<ObjectRotor>("_speed", 90f);
            return fan;
        });

        // Built once and kept as an asset. Instances are made from this object rather than looked
        // up by path.
        BatteryCharge = Engine.BuildAsset(() => B.Image(null, "Charge", "BatteryCharge").gameObject);
        TileLabel = Engine.BuildAsset(() =>
        {
            // Placed at z -1, the same depth the robot is given.
            var label = B.Go("Tile Label").At(0, 0, -1);
            label.Add<MeshRenderer>();
            label.Add<Collider>();
            label.Add<TileStatisticBehaviour>("mesh", label.Add<TextMesh>());
            return label;
        });
        SpriteButton = Engine.BuildAsset(() => B.Button(null, "Sprite Button", null));
    }

    /// <summary>
    /// The path and the object name are both the type name plus the suffix, for example TankBox
    /// with "_Vertical" gives Prefabs/Tiles/TankBox_Vertical.
    /// </summary>
    private static void Tile(TileType type, string sprite, string suffix = "")
    {
        Resources.RegisterPrefab("Prefabs/Tiles/" + type + suffix, () =>
        {
            var tile = B.Go(type + suffix);
            tile.SpriteRenderer(sprite);
            // Walls get no moving loop clip; every other tile type gets the TileMoving clip.
            tile.Add<TileBehaviourBase>("MovingLoopAudioClip", type == TileType.Wall ? null : B.Clip("TileMoving"));
            return tile;
        });
    }

    private static GameObject HandBreaker()
    {
        var tile = B.Go("HandBreakerBox");
        tile.SpriteRenderer("HandBreakerBox");
        tile.Add<TileBehaviourHandBreaker>("MovingLoopAudioClip", B.Clip("TileMoving"),
            "_doorsUp", Door(tile, "Door Up"), "_doorsRight", Door(tile, "Door Right"),
            "_doorsDown", Door(tile, "Door Down"), "_doorsLeft", Door(tile, "Door Left"));
        return tile;
    }

    private static GameObject Door(GameObject tile, string name)
    {
        var door = B.Go(name, tile);
        door.SpriteRenderer("HandBreakerDoor");
        return door;
    }

    private static GameObject Exit()
    {
        var exit = B.Go("Exit").At(0, 0, 1);
        exit.SpriteRenderer("Exit");
        var keyPass = B.Go("Key Pass", exit);
        keyPass.SpriteRenderer("KeyPass");
        exit.Add<TileBehaviourExit>("_keypass", keyPass);
        return exit;
    }

    /// <summary>
    /// Robot with a hand and an arm. The arm's line runs from the robot's transform to the hand's
    /// transform.
    /// </summary>
    private static GameObject Robot()
    {
        var robot = B.Go("Player").At(0, 0, -1);
        robot.SpriteRenderer("Robot");
        robot.Animator(1f);
        var hand = B.Go("Hand", robot);
        hand.SpriteRenderer("Hand");
        hand.Animator(0.3f);
        var arm = B.Go("Arm", robot);
        // Each build creates a new material and a new 32 by 8 texture, so no two robots share
        // them.
        arm.Add<ArmLineRenderer>("Active", true, "MyLineRenderer", arm.Add<LineRenderer>("material", new Material(Shader.Find("Sprites/Default"))),
            "MyPoint1", robot.transform, "MyPoint2", hand.transform, "MyTexture", new Texture2D(32, 8) { name = "Arm" }, "XScaleFactor", 2f);
        // The hand's RoboticHand is added here, after the arm has taken the hand's transform.
        robot.Add<RobotBehaviour>("MovingLoopAudioClip", B.Clip("RobotMoving"), "_hand", hand.Add<RoboticHand>());
        return robot;
    }

    private static GameObject LoadingScreen()
    {
        var screen = B.Ui("Loading Screen", null);
        var container = B.Ui("Loading Doors", screen);
        var doors = B.Image(container, "Doors", "Doors").gameObject;
        var home = B.Ui("Home Button Parent", container);
        B.Button(home, "HomeMiddleButton", "Home", typeof(HomeMiddleButtonBehaviour));
        var next = B.Ui("Next Button Parent", container);
        B.Button(next, "NextLevelButton", "Next", typeof(NextLevelButtonBehaviour));
        screen.Add<LoadingScreenBehaviour>("_loadingObjectsContainer", container, "_homeButtonParentGameObject", home,
            "_nextLevelButtonParentGameObject", next, "_doorsAnimator", doors.Animator(1f));
        return screen;
    }

    private static GameObject Music()
    {
        var music = B.Go("Music Manager");
        music.Add<MusicManager>("_music", B.Clip("Music", 120f));
        return music;
    }
}
