/*
 * Registers the game's two scenes by name and builds their contents in code. Splash holds only a
 * SceneLoader object. BuildStadium makes the player rig, the ball template and its generator, the
 * scoreboard, the game manager, the gaze menu, the goal zones with the net and crowd, the
 * goalkeeper and the cubes, and wires each component's references to the others. Make places every
 * object and Box, MenuEntry and PanelElement build on it. Register must run before either scene is
 * loaded by name. The names and child order are relied on elsewhere: Person.Board finds scoreboard
 * lines by name, and Program reaches the start ball as the menu's first child's first child.
 */
using System;
using ValriTo.BeldaRix.LittleBoots.IRoom.VR;
using ValriTo.BeldaRix.LittleBoots.VR.HeadsetManagement;
using ValriTo.BeldaRix.LittleBoots.VR.PlayerController;
using Valrito.ToachMove;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: the game's two scenes, built from the project's components with the values the
/// scenes hold, since engine scene files are not read here.
/// </summary>
public static class Scenes
{
    public const string Splash = "Splash";
    /// <summary>
    /// Also given to ChangeSceneCubes.SceneToLoadName below, so that cube's scene is this same
    /// stadium.
    /// </summary>
    public const string Stadium = "StadiumTy";
    /// <summary>
    /// The spot the generator is given; Person.Kick reads the ball's actual position from the
    /// generator's first child instead of this value.
    /// </summary>
    public static readonly Vector3 PenaltyPosition = new Vector3(0, 0.11f, 11);

    public static void Register()
    {
        // Each registered builder runs when SceneManager.LoadScene is called with its name, so
        // both must be registered first.
        SceneManager.RegisterScene(Splash, () => new GameObject("SceneLoader").AddComponent<SceneLoader>());
        SceneManager.RegisterScene(Stadium, BuildStadium);
    }

    public static void BuildStadium()
    {
        GameObject player = Make("Player", null, Vector3.zero);
        // Adding the controller comes first: its RequireComponent attribute brings the
        // CharacterController that GetComponent fetches on the next line.
        IroomPlayerController controller = player.AddComponent<IroomPlayerController>();
        CharacterController body = player.GetComponent<CharacterController>();
        // With centre 0.9 and height 1.8 the capsule runs from 0.9 - 0.9 = 0 to 1.8, so its bottom
        // sits on the rig's origin.
        body.center = new Vector3(0, 0.9f, 0);
        body.radius = 0.3f;
        body.height = 1.8f;
        player.AddComponent<Rigidbody>();
        GameObject head = Make("Head", player.transform, new Vector3(0, 1.7f, 0));
        // The head's Camera is the one Camera.main returns, which Person.LookAt turns to aim the
        // gaze.
        head.AddComponent<Camera>();
        head.AddComponent<DummyHmdManager>();
        head.AddComponent<GazeCaster>();

        // Built once as a template and handed to the generator as GameBall; live balls show up as
        // the generator's children, which Person.Kick and Program watch through childCount.
        GameObject ball = new GameObject("Ball").AsPrefab();
        ball.transform.localScale = Vector3.one * 0.22f;
        ball.AddComponent<KickableBall>().BouncingSound = Sound(0.3f);
        ball.AddComponent<DisappearWithDistance>();

        BallGenerator generator = Make("BallGenerator", null, Vector3.zero).AddComponent<BallGenerator>();
        generator.GameBall = ball;
        generator.PenaltyPosition = PenaltyPosition;
        generator.BallLifeTimeSeconds = 3;
        generator.BallLifeTimeInZmeters = 30;
        // Sound(0.5f) gives 22050 mono samples at 44100 Hz, a half-second clip.
        generator.GetComponent<AudioSource>().clip = Sound(0.5f);

        ScoreboardManager scoreboard = Make("Scoreboard", null, new Vector3(0, 4, 25)).AddComponent<ScoreboardManager>();
        // Board must stay the scoreboard's first child and keep these six line names, since
        // Person.Board reads transform.GetChild(0).Find(line).
        GameObject board = Make("Board", scoreboard.transform, Vector3.zero);
        foreach (string line in new[] { "Title", "KickNum", "Score", "Score_0", "Score_1", "Score_2" })
            Make(line, board.transform, Vector3.zero).AddComponent<TextMesh>();

        GameManager manager = Make("GameManager", null, Vector3.zero).AddComponent<GameManager>();
        manager.PenaltiesBallGenerator = generator;
        manager.Scoreboard = scoreboard;
        manager.m_playerController = controller;
        manager.gameObject.AddComponent<AudioSource>().clip = Sound(2);

        // The menu is built after the game manager and before the goal, so its children get the
        // indices that Program and the BuildMenu summary rely on.
        BuildMenu();

        // Sides -1, 0 and 1 give centres at x = -2.44, 0 and 2.44, each zone 2.44 wide and high
        // with its centre at 1.22, so together they span the ground to 2.44 m; the middle one
        // scores 1, the two sides 3.
        foreach (int side in new[] { -1, 0, 1 })
            Box("GoalZone", new Vector3(2.44f * side, 1.22f, 23), new Vector3(2.44f, 2.44f, 2), true).AddComponent<ScoreAssigner>().score = side == 0 ? 1 : 3;
        // The solid net fills z 24 to 26, right behind the zones (z 22 to 24); the crowd trigger
        // shares the zones' depth and, at 8 m wide, covers all three (3 × 2.44 = 7.32).
        Box("Net", new Vector3(0, 1.5f, 25), new Vector3(8, 3, 2), false).AddComponent<BallStopper>();
        Box("Crowd", new Vector3(0, 1.5f, 23), new Vector3(8, 3, 2), true).AddComponent<CrowdReactioner>().GetComponent<AudioSource>().clip = Sound(3);
        // GoalKeeper2 records this pose in Awake, so ResetPose returns it here.
        Make("GoalKeeper", null, new Vector3(0, 0, 21.5f)).AddComponent<GoalKeeper2>();

        GameObject blueCube = Box("BlueCube", new Vector3(-0.9f, 1.2f, 10.6f), Vector3.one * 0.3f, true);
        // FreezeAll gives the cube a Rigidbody that never moves; the scene cube below does the
        // same.
        blueCube.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        blueCube.AddComponent<MeshRenderer>();
        blueCube.AddComponent<BlueCubes>();
        GameObject sceneCube = Box("ChangeSceneCube", new Vector3(1.5f, 0.3f, 10), Vector3.one * 0.3f, true);
        sceneCube.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        sceneCube.AddComponent<ChangeSceneCubes>().SceneToLoadName = Stadium;
        GameObject arrow = Make("GirelloArrow", null, new Vector3(0.9f, 0, 10.6f));
        arrow.transform.localScale = new Vector3(0.1f, 1, 0.1f);
        arrow.AddComponent<GirelloArrow>();
    }

    /// <summary>
    /// GameMenu's children: 0 start, 1 options, 2 the options panel, 3 re-init, 4 the countdown.
    /// </summary>
    private static void BuildMenu()
    {
        // At (0, 1.6, 13) the menu sits near head height just past the penalty spot; START's ball
        // ends up at world (-1, 1.6, 13).
        GameMenu menu = Make("GameMenu", null, new Vector3(0, 1.6f, 13)).AddComponent<GameMenu>();

        // START is created first so it is child 0, the entry Program gazes at.
        GazeButton start = MenuEntry(menu, "START", new Vector3(-1, 0, 0), typeof(GazeGrowMaterialAnimation));
        GazeGrowMaterialAnimation startAnimation = start.GetComponent<GazeGrowMaterialAnimation>();
        startAnimation.IdleMaterial = new Material { color = Color.white };
        startAnimation.LookedMaterial = new Material { color = Color.green };
        startAnimation.ActivatedMaterial = new Material { color = Color.red };
        startAnimation.RenderersAffected = new Renderer[] { start.gameObject.AddComponent<MeshRenderer>() };
        // START thus has two listeners: OnMenuBallActivated from MenuEntry and OnStartButton here.
        start.OnActivation.AddListener(element => menu.OnStartButton());

        GazeButton options = MenuEntry(menu, "OPTIONS", new Vector3(1, 0, 0), typeof(GazeAnimatedModelAnimation));
        options.GetComponent<GazeAnimatedModelAnimation>().AnimatorController = options.gameObject.AddComponent<Animator>();
        options.OnActivation.AddListener(element => menu.OnOptionsButton());

        Transform panel = Make("OptionsPanel", menu.transform, new Vector3(0, 1, 0)).transform;
        GazeTextBox playerName = PanelElement<GazeTextBox>(panel, "PlayerName", new Vector3(-0.6f, 0, 0), new Vector3(0.8f, 0.2f, 0.05f));
        // Both text boxes report every accepted key to the menu through OnInputChanged.
        playerName.OnInputChanged.AddListener(menu.OnUserNameChanged);
        GazeTextBox penalties = PanelElement<GazeTextBox>(panel, "NumPenalties", new Vector3(0.6f, 0, 0), new Vector3(0.8f, 0.2f, 0.05f));
        penalties.OnInputChanged.AddListener(menu.OnNumPenaltiesChanged);
        GazeButton clearScores = PanelElement<GazeButton>(panel, "ClearScores", new Vector3(0, -0.3f, 0), new Vector3(0.8f, 0.2f, 0.05f));
        clearScores.Label = "CLEAR SCORES";
        clearScores.OnActivation.AddListener(element => menu.OnClearScoresButtonClicked());
        KeyCode[] keys = (KeyCode[])Enum.GetValues(typeof(KeyCode));
        // Every KeyCode except Escape gets a key, ten per row; shown counts only placed keys, so
        // the skipped Escape leaves no gap.
        for (int k = 0, shown = 0; k < keys.Length; k++)
            if (keys[k] != KeyCode.Escape)
            {
                // C# evaluates arguments left to right, so x uses shown before the increment in y;
                // shown = 12 gives column 2 and row 1, x = -1.125 + 0.5 = -0.625, y = 0.4 + 0.25 =
                // 0.65.
                GazeKeyboardKey key = PanelElement<GazeKeyboardKey>(panel, "Key" + keys[k], new Vector3(-1.125f + shown % 10 * 0.25f, 0.4f + shown++ / 10 * 0.25f, 0), new Vector3(0.2f, 0.2f, 0.05f));
                key.Key = keys[k];
                // GazeTextBox.OnKeyPressed acts only on A to Z, Alpha0 to Alpha9 and Backspace;
                // every other key is ignored.
                key.Label = keys[k].ToString();
            }

        GazeButton reInit = MenuEntry(menu, "RE-INIT", new Vector3(0, -0.6f, 0), typeof(GazeGrowingAnimation));
        reInit.OnActivation.AddListener(element => menu.OnReInitButton());

        GameObject countdown = Make("Countdown", menu.transform, new Vector3(0, 0.5f, 0));
        // The countdown text sits two levels down, under Countdown/Panel/Text.
        Make("Text", Make("Panel", countdown.transform, Vector3.zero).transform, Vector3.zero).AddComponent<TextMesh>();
    }

    /// <summary>
    /// The entry's solid box is what the gaze ray hits, since trigger colliders are left out;
    /// GazeCaster then finds the element among that object's children, which is the button on the
    /// trigger ball.
    /// </summary>
    private static GazeButton MenuEntry(GameMenu menu, string label, Vector3 localPosition, Type animation)
    {
        GameObject entry = Make(label, menu.transform, localPosition);
        entry.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        GameObject ball = Make(label + "Ball", entry.transform, Vector3.zero);
        ball.transform.localScale = Vector3.one * 0.3f;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().isTrigger = true;
        ball.AddComponent<WaitingBall>();
        ball.AddComponent<TextMesh>();
        ball.AddComponent(animation);
        GazeButton button = ball.AddComponent<GazeButton>();
        button.Label = label;
        // Every menu entry reports to OnMenuBallActivated in addition to the listener its caller
        // adds.
        button.OnActivation.AddListener(menu.OnMenuBallActivated);
        return button;
    }

    /// <summary>
    /// Unlike menu entries, the element and its solid collider share one object, so the gaze hit
    /// finds it directly; the TextMesh shows its label or, for a text box, its text.
    /// </summary>
    private static T PanelElement<T>(Transform panel, string name, Vector3 localPosition, Vector3 size) where T : GazeInterAnimatedElement
    {
        GameObject element = Make(name, panel, localPosition);
        element.AddComponent<BoxCollider>().size = size;
        element.AddComponent<TextMesh>();
        element.AddComponent<GazeGrowingAnimation>();
        return element.AddComponent<T>();
    }

    private static GameObject Box(string name, Vector3 position, Vector3 size, bool isTrigger)
    {
        GameObject box = Make(name, null, position);
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = isTrigger;
        return box;
    }

    private static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject obj = new GameObject(name);
        // Passing false keeps the local values as given; with a null parent the object is at the
        // root and its local position is its world position.
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = localPosition;
        return obj;
    }

    /// <summary>A silent clip of that length: the sounds' art is not part of the code.</summary>
    private static AudioClip Sound(float seconds)
    {
        // Mono at 44100 Hz with truncation: Sound(0.3f) makes 13230 samples.
        return AudioClip.Create("Sound", (int)(seconds * 44100), 1, 44100, false);
    }
}
