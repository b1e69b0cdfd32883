// Stands in for Unity's scene files: builds the game's scenes in code from blank placeholder objects (there is no art),
// each named after the field it fills, and wires the scripts' public fields as the scenes would.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public static class Scenes
{
    /// <summary>
    /// This is the distance between lane centres in x. Infinite puts the side lanes at -2 and +2,
    /// and Tile places each lane's items at (lane - 1) * laneWidth, so lane 0 sits at x -2 and lane
    /// 2 at x +2.
    /// </summary>
    public const float laneWidth = 2;

    // Each tile is 84 long; a string a lane (left, middle, right), a character every 4 m from z 2:
    // g gem, m magnet, d double, b boost, L lethalLow (jump it), H lethalHigh (slide under it),
    // U D < > tutorial arrows (up, down, left, right), F tutorialFinished, . nothing.
    // Tiles 0-4 are run tiles, 5-9 are the same mirrored; 10 and 11 are the tutorial.
    public static readonly string[][] tiles =
    {
        new[] { "ggggg.L....gggg..H...", "..m..gggg.L....gggg..", ".....H...gggg.L..gggg" },
        new[] { "....H...gggg...L.gggg", "gggg...L....d...H....", "..gggg..H.gggg...L..." },
        new[] { "gggg..L..gggg..L....g", "b...gggg..H..gggg..H.", "..L..gggg..L..gggg..." },
        new[] { "..H..gggg..gggg..L...", "gg..L...gggg..H..gggg", "gggg..H......m...gggg" },
        new[] { "gggggggg..L...H...ggg", "....H...gggggggg..L..", "..d.L....H..gggggggg." },
        null, null, null, null, null,
        new[] { "m...g...U..L.D...H<gg", "ggggggbgUggLgDgggH<gg", "d...g...U..L.D...H<.." },
        new[] { "gggg>.L.............F", "....>..gggggggggggggF", "....>...............F" },
    };

    // the shop's own texts and buttons, shown only while the shop is open
    public static GameObject shopUI;

    /// <summary>
    /// Must run before Host.Load, since it fills the five null tile slots and registers both scene
    /// builders by name.
    /// </summary>
    public static void Register()
    {
        // Reverse swaps the order of the lane strings, so tile 5 takes tile 0's right lane as its
        // left lane and tile 0's left lane as its right lane, with the middle lane unchanged.
        for (int i = 5; i < 10; i++)
            tiles[i] = tiles[i - 5].Reverse().ToArray();
        Host.Register("Infinite", Infinite);
        Host.Register("Extras", Extras);
    }

    /// <summary>
    /// Builds the run scene. It makes the GM with three lane markers and one tile prefab for each
    /// tiles entry, the start ground, and the canvas manager with eight character prefabs and their
    /// selector models. It then adds music, the animated UI pieces, the selector camera and the
    /// main camera.
    /// </summary>
    static void Infinite()
    {
        var gm = Make("GM").AddComponent<GM>();
        gm.leftLane = Make("leftLane", gm.transform, new Vector3(-laneWidth, 0, 0)).transform;
        gm.middleLane = Make("middleLane", gm.transform).transform;
        gm.rightLane = Make("rightLane", gm.transform, new Vector3(laneWidth, 0, 0)).transform;
        gm.slowDown = 1;
        // This is 12, one for each prefab made on the next line.
        gm.totalTiles = tiles.Length;
        // Select passes each entry together with its index, so prefab n is named tile n. Register
        // must already have filled entries 5 to 9, or Tile would read a null lane array.
        gm.tilePrefabs = tiles.Select(Tile).ToArray();
        // The start ground is 45.2 long and centred at z 12.6, so it spans z -10 to 35.2. It is
        // solid and tagged ground.
        Box("startGround", null, new Vector3(0, -0.5f, 12.6f), new Vector3(8, 1, 45.2f), "ground", false);
        Make("curvedWorld").AddComponent<CurvedWorld_Controller>();

        var canvas = Make("canvasManager").AddComponent<canvasManager>();
        // The explosion is taken out of the scene before any character refers to it, so only the
        // copies Instantiate makes of it ever run.
        var gemExplosion = Make("gemExplosion");
        gemExplosion.AddComponent<destroyObject>();
        Host.Prefab(gemExplosion);
        // Reflection sets the fields character1 to character8. Each character is built with the
        // same explosion prefab.
        for (int i = 1; i <= 8; i++)
            typeof(canvasManager).GetField("character" + i).SetValue(canvas, Character(i, gemExplosion.transform));
        canvas.characters = Make("characters");
        // The selector models sit at x 23, 26, and so on up to 44 (that is, 20 + 3i). They share
        // their x with the mounty markers made below.
        for (int i = 1; i <= 8; i++)
            Make("model" + i, canvas.characters.transform, new Vector3(20 + 3 * i, 0, 0)).AddComponent<SkinnedMeshRenderer>();
        canvas.lowColor = new Color(1, 0, 0, 1);
        canvas.highColor = new Color(0, 0.5f, 1, 1);
        // Fill runs after the fields set by hand, so it makes placeholders only for canvas fields
        // that are still null. The lines below rely on it for characterSelectorCamera and
        // mainCamera.
        Fill(canvas);

        Fill(Make("musicManager").AddComponent<musicManager>());
        // Each animated UI script gets its own object, with the Animator added before the script.
        // scoreScaler, thirstScaler and arrowScript look the Animator up with GetComponent in
        // Start.
        foreach (Type type in new[] { typeof(scoreScaler), typeof(thirstScaler), typeof(cornerScaler), typeof(claimScaler), typeof(charSelectionAnim), typeof(arrowScript) })
        {
            var scaler = Make(type.Name);
            scaler.AddComponent<Animator>();
            scaler.AddComponent(type);
        }

        // Each marker sits at its selector model's x, 1.5 up and at z -4.
        for (int i = 1; i <= 8; i++)
            Make("mounty" + i, null, new Vector3(20 + 3 * i, 1.5f, -4));
        // The selector script goes on the selector camera's own object. Its reset and extra-coins
        // actions are bound to R and G.
        var selector = canvas.characterSelectorCamera.gameObject.AddComponent<camCharacterSelector>();
        selector.cameraComp = canvas.characterSelectorCamera;
        selector.resetPrefs = KeyCode.R;
        selector.moreCoins = KeyCode.G;
        // shopUI is kept in the static field and also passed as parent. Every placeholder Fill
        // makes for the selector therefore hangs under it and goes inactive in the hierarchy
        // whenever shopUI is inactive.
        shopUI = Make("shopUI");
        Fill(selector, shopUI.transform);

        // The camera starts at (0, 3, -8). moveCam later glides it toward the charRot mount of the
        // Player-tagged runner in the scene.
        canvas.mainCamera.transform.position = new Vector3(0, 3, -8);
        canvas.mainCamera.gameObject.AddComponent<moveCam>();
    }

    /// <summary>
    /// Builds the Extras scene: one camera with three mounts (main menu at x 0, levels at x 10,
    /// character at x -10), plus the extras canvas manager.
    /// </summary>
    static void Extras()
    {
        var mover = Make("camera").AddComponent<extrasMoveCam>();
        mover.cameraComp = mover.gameObject.AddComponent<Camera>();
        mover.mainmenuMount = Make("menuMount", null, new Vector3(0, 2, -5)).transform;
        mover.mainmenuMount.gameObject.tag = "menuMount";
        mover.levelsMount = Make("levelsMount", null, new Vector3(10, 2, -5)).transform;
        mover.characterMount = Make("characterMount", null, new Vector3(-10, 2, -5)).transform;
        // Because the camera and the three mounts are already set, Fill gives placeholders only to
        // the mover's remaining fields.
        Fill(mover);
        Fill(Make("extrasCanvasManager").AddComponent<extrasCanvasManager>());
    }

    // a character prefab: runner with its colliders, controls, swiper, particles, the camera mount and a model
    static Transform Character(int number, Transform gemExplosion)
    {
        var runner = Make("character" + number);
        // moveCam's Start finds the runner through this tag.
        runner.tag = "Player";
        var controls = runner.AddComponent<characterControls>();
        controls.rb = runner.AddComponent<Rigidbody>();
        controls.capsule = runner.AddComponent<CapsuleCollider>();
        controls.capsule.center = new Vector3(0, 0.5f, 0);
        controls.capsule.radius = 0.4f;
        controls.box = runner.AddComponent<BoxCollider>();
        // The box is a 0.8 cube centred 0.1 below the runner's origin. It starts disabled, while
        // the capsule (radius 0.4, centred 0.5 up) stays on.
        controls.box.center = new Vector3(0, -0.1f, 0);
        controls.box.size = new Vector3(0.8f, 0.8f, 0.8f);
        controls.box.enabled = false;
        runner.AddComponent<Animator>();
        controls.swipeControls = runner.AddComponent<Swiper>();
        controls.moveL = KeyCode.LeftArrow;
        controls.moveR = KeyCode.RightArrow;
        controls.moveU = KeyCode.UpArrow;
        controls.moveD = KeyCode.DownArrow;
        controls.gemExplosion = gemExplosion;
        // The placeholders are parented to the runner, so Instantiate copies them along with it
        // and Remap points the copy's fields at those copies.
        Fill(controls, runner.transform);
        // The mount sits 3 up and 6 behind the runner. moveCam finds it by tag and eases the main
        // camera toward it.
        Make("charRot", runner.transform, new Vector3(0, 3, -6)).tag = "charRot";
        Make("model", runner.transform).AddComponent<SkinnedMeshRenderer>();
        // This is called only after all the children exist, so the whole hierarchy leaves the
        // scene and only the runners Instantiate makes will run.
        Host.Prefab(runner);
        return runner.transform;
    }

    /// <summary>
    /// Turns one tiles entry into a prefab: an 84-long ground from z 0 to 84, plus boxes for each
    /// of the 21 characters in each lane string. Each lane string must hold at least 21 characters.
    /// </summary>
    static GameObject Tile(string[] lanes, int number)
    {
        var tile = Make("tile" + number);
        Box("ground", tile, new Vector3(0, -0.5f, 42), new Vector3(8, 1, 84), "ground", false);
        for (int lane = 0; lane < 3; lane++)
            for (int k = 0; k < 21; k++)
            {
                // For example, lane 2 with k 5 gives x 2 and z 22.
                float x = (lane - 1) * laneWidth, z = 4 * k + 2;
                char item = lanes[lane][k];
                // A gem is a 1 m trigger cube at height 1 that carries gemManager.
                if (item == 'g')
                    Box("gem", tile, new Vector3(x, 1, z), new Vector3(1, 1, 1), "gem", true).AddComponent<gemManager>();
                // The letters m, d and b become 1 m trigger cubes named and tagged magnet, double
                // or boost.
                if ("mdb".IndexOf(item) >= 0)
                {
                    string power = item == 'm' ? "magnet" : item == 'd' ? "double" : "boost";
                    Box(power, tile, new Vector3(x, 1, z), new Vector3(1, 1, 1), power, true);
                }
                // L makes a solid block from y 0 to 1.2. Above it, from y 1.2 to 4, sits a
                // 0.5-deep trigger covering the block's far half in z.
                if (item == 'L')
                {
                    Box("lethalLow", tile, new Vector3(x, 0.6f, z), new Vector3(1.6f, 1.2f, 1), "lethalLow", false);
                    Box("trigger", tile, new Vector3(x, 2.6f, z + 0.25f), new Vector3(1.6f, 2.8f, 0.5f), "trigger", true);
                }
                // H is the reverse. The lethal part is the upper box, from y 1.2 to 4, and it is a
                // trigger. The slideTrigger fills y 0 to 1.2 over the far half.
                if (item == 'H')
                {
                    Box("lethalHigh", tile, new Vector3(x, 2.6f, z), new Vector3(1.6f, 2.8f, 1), "lethalHigh", true);
                    Box("slideTrigger", tile, new Vector3(x, 0.6f, z + 0.25f), new Vector3(1.6f, 1.2f, 0.5f), "slideTrigger", true);
                }
                // The position in "UD<>F" picks the tag; for example '<' is index 2, which gives
                // arrowLeft. Each one becomes a 1.6 wide trigger wall from y 0 to 3.
                int arrow = "UD<>F".IndexOf(item);
                if (arrow >= 0)
                {
                    string tag = new[] { "arrowUp", "arrowDown", "arrowLeft", "arrowRight", "tutorialFinished" }[arrow];
                    Box(tag, tile, new Vector3(x, 1.5f, z), new Vector3(1.6f, 3, 1), tag, true);
                }
            }
        // This is called after all boxes are children of the tile, so the whole tile leaves the
        // scene together.
        Host.Prefab(tile);
        return tile;
    }

    /// <summary>
    /// Makes a named, tagged object at center, under parent or at the root when parent is null. It
    /// gets a box collider of the given size, and trigger sets isTrigger.
    /// </summary>
    static GameObject Box(string name, GameObject parent, Vector3 center, Vector3 size, string tag, bool trigger)
    {
        var box = Make(name, parent?.transform, center);
        box.tag = tag;
        var collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return box;
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var made = new GameObject(name);
        // SetParent keeps the world position, which is the origin for a new object. The
        // localPosition set next is therefore the offset from the parent.
        made.transform.SetParent(parent);
        made.transform.localPosition = position;
        return made;
    }

    // a new placeholder, named after the field, for every still-empty public field of a Unity type
    static void Fill(Component owner, Transform parent = null)
    {
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Only public instance fields are looked at. A field that is already set, or that is
            // not of a Unity object type (numbers, colours, key codes), is skipped.
            if (field.GetValue(owner) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type))
                continue;
            // A Sprite field gets a bare Sprite named after the field and no object. Every other
            // type gets a named object under parent, and component types get that component added
            // to it.
            GameObject placeholder = type == typeof(Sprite) ? null : Make(field.Name, parent);
            if (type == typeof(Sprite))
                field.SetValue(owner, new Sprite { name = field.Name });
            else if (type == typeof(GameObject))
                field.SetValue(owner, placeholder);
            else if (type == typeof(Transform))
                field.SetValue(owner, placeholder.transform);
            else
                field.SetValue(owner, placeholder.AddComponent(type));
            // A Button placeholder also gets a child named after the field plus "Text", carrying a
            // Text component.
            if (type == typeof(Button))
                Make(field.Name + "Text", placeholder.transform).AddComponent<Text>();
        }
    }
}
