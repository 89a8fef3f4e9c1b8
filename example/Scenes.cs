// The host's part: the scenes "Menu" and "Game", built in code as their objects would stand in a
// scene, each under an inactive root that is activated once its fields are set.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.Scenes["Menu"] = BuildMenu;
        SceneManager.Scenes["Game"] = BuildGame;
    }

    private static void BuildMenu()
    {
        var root = Make("MenuScene", null);
        // AddComponent refreshes the object at once, so the root stays off until every field below
        // it is set.
        root.SetActive(false);
        var play = Make("PlayButton", root).AddComponent<Button>();
        var bind = play.gameObject.AddComponent<BindSystemComponent>();
        bind.Id = "menuplay";
        // The button is bound under the Id "menuplay", which a test reads as
        // ComponentBinds.menuplay.
        bind._components = new Component[] { play };
        Make("MainMenu", root).AddComponent<MainMenu>()._playBtn = play;
        root.SetActive(true);
    }

    private static void BuildGame()
    {
        var root = Make("GameScene", null);
        root.SetActive(false);
        var camera = Make("MainCamera", root);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        Make("BindContainer", root).AddComponent<BindContainer>().BindConfig = ScriptableObject.CreateInstance<ScriptableBindConfig>();
        var menu = Make("Menu", root);
        // Binds the object itself, and the tests fetch it by the name "Menu".
        menu.AddComponent<BindSystemComponent>()._gameObject = true;
        var play = Make("Play", menu).AddComponent<Button>();
        var notification = Make("UINotification", root);
        notification.AddComponent<UINotification>();
        var pivot = Make("UINotificationPivot", notification);
        pivot.AddComponent<BindSystemComponent>()._gameObject = true;
        var text = Make("NotificationText", pivot);
        text.AddComponent<BindSystemComponent>()._components = new Component[] { text.AddComponent<TextMeshProUGUI>() };
        Make("MainConfig", root).AddComponent<MainConfig>().GameConfig = ScriptableObject.CreateInstance<ScriptableGameConfig>();
        var levels = Make("Levels", root);
        var levelsController = levels.AddComponent<LevelsController>();
        levelsController.Levels = new LevelController[4];
        for (var i = 0; i < 4; i++)
        {
            // Only level 1 gets the Play button; the others get null.
            levelsController.Levels[i] = BuildLevel(levels, i + 1, i == 0 ? play : null);
        }
        root.SetActive(true);
    }

    /// <summary>
    /// A level: its Game, the Level that holds the floor, the spawns (0, 0, 0), (1, 0, 0) and
    /// (-1, 0, 0) and the exit at (-4, 0.5, -4), and the inactive character templates. Level 1
    /// also holds one of each prop.
    /// </summary>
    private static LevelController BuildLevel(GameObject levels, int number, Button play)
    {
        var root = Make("Level" + number, levels);
        root.SetActive(number == 1);
        var game = Make("Game", root).AddComponent<Game>();
        var level = Make("Level", root);
        // A 40 by 40 floor one unit thick is centred at y -0.5, so its top is at y 0, where the
        // spawns stand.
        Box(Make("Floor", level, 0, -0.5f, 0), 40, 1, 40);
        game.Spawns = new[] { Make("Spawn0", level), Make("Spawn1", level, 1), Make("Spawn2", level, -1) };
        var exit = Make("EndPos", level, -4, 0.5f, -4);
        Box(exit, 1, 1, 1);
        game.EndPos = exit.AddComponent<EndPos>();
        game.EndPos.Game = game;
        // These are inactive templates. The tests expect the spawned players to be clones named
        // "Player0(Clone)" and so on.
        game.Players = new[] { Character(root, 0), Character(root, 1), Character(root, 2) };
        game.Level = level;
        game.Play = play;
        if (number == 1)
        {
            Props(level);
        }
        var controller = root.AddComponent<LevelController>();
        controller.Game = game;
        return controller;
    }

    private static GameObject Character(GameObject parent, int id)
    {
        var body = Make("Player" + id, parent);
        body.SetActive(false);
        body.tag = "Bro";
        var unit = body.AddComponent<Unit>();
        unit.Id = id;
        unit.Animator = body.AddComponent<Animator>();
        body.AddComponent<Movement>();
        body.AddComponent<Rigidbody>();
        var capsule = body.AddComponent<CapsuleCollider>();
        // The stub gives a capsule box half sizes of (0.3, 0.4, 0.3) around y 0.45, so this one
        // spans y 0.05 to 0.85.
        capsule.center = new Vector3(0, 0.45f, 0);
        capsule.height = 0.8f;
        capsule.radius = 0.3f;
        // Only companion 1 has an Attack clip. Setting Attack makes its Animator send "Stop" a
        // frame later.
        if (id == 1)
        {
            var fighter = Make("player_2", body).AddComponent<FighterController>();
            fighter.Animator = fighter.gameObject.AddComponent<Animator>();
            fighter.Animator.AddClip("Attack", "Stop");
        }
        return body;
    }

    private static void Props(GameObject level)
    {
        var lever = Make("Lever", level, 0, 0.5f, 3);
        Box(lever, 1, 1, 1);
        var switcher = lever.AddComponent<Switcher>();
        switcher.Krank = Make("Krank", lever, 0, 0.5f);
        switcher.Blocks = new[] { Make("LeverBlock", level, 0, 0.5f, 6) };

        var terminal = Make("Terminal", level, 4, 0.5f);
        Box(terminal, 1, 1, 1);
        terminal.AddComponent<TerminalConnect>().Laser = Laser(level, "Laser", 8, 1, 0);
        var comp = Make("Comp", level, -6, 0.5f, 8).AddComponent<Comp>();
        comp.Laser = Laser(level, "Laser2", -8, 1, 8);
        comp.BoxCol = Box(comp.gameObject, 1, 1, 1);

        var zone = Make("BlockZone", level, 0, 0.5f, -4);
        // A 2 by 1 by 2 trigger placed at the Block's position.
        Box(zone, 2, 1, 2).isTrigger = true;
        zone.AddComponent<BrocableBlock>().Block = Make("Block", level, 0, 0.5f, -4);

        var cube = Make("Cube", level, -4, 0.5f);
        Box(cube, 1, 1, 1);
        var area = Make("CubeZone", cube);
        // As a child of the cube, this 3 by 3 trigger moves with it.
        Box(area, 3, 1, 3).isTrigger = true;
        area.AddComponent<CubeAre>().Cube = cube.AddComponent<CubeController>();

        var button = Make("FloorButton", level, 4, 0.1f, 4);
        // Spans y 0 to 0.2, just above the floor top.
        Box(button, 1, 0.2f, 1);
        var tester = button.AddComponent<ButtonTester>();
        // Starts at local z 0.02; the button test expects 0 while the button is pressed.
        tester.ButtonTransform = Make("ButtonTop", button, 0, 0, 0.02f).transform;
        tester.Glow = Make("Glow", button).AddComponent<MeshRenderer>();
        tester.Green = new Material { name = "Green" };
        tester.Red = new Material { name = "Red" };
        var door = Make("FloorDoor", level, 4, 0.5f, 6).AddComponent<FloorDoor>();
        door.Door = Make("Door", door.gameObject);
        door.Col = Box(door.gameObject, 2, 1, 0.2f);
        tester.Dors = new[] { door };

        Make("BlockYellow", level, -4, 0.5f, 4).tag = "BlockYellow";
    }

    private static Laser Laser(GameObject level, string name, float x, float y, float z)
    {
        var laser = Make(name, level, x, y, z).AddComponent<Laser>();
        laser.LR = laser.gameObject.AddComponent<LineRenderer>();
        laser.Col = Box(laser.gameObject, 1, 1, 1);
        laser.Perticle = Make("Perticle", laser.gameObject);
        laser.Ps = laser.Perticle.AddComponent<ParticleSystem>();
        laser.Power = 4;
        return laser;
    }

    /// <summary>
    /// SetParent keeps the world position, here the origin, so localPosition is set after it to
    /// make x, y and z relative to the parent.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    private static BoxCollider Box(GameObject owner, float x, float y, float z)
    {
        var box = owner.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return box;
    }
}
