/*
 * Runs the stadium through a simulated person and engine clock, one test per feature: splash
 * timing, gaze buttons, starting a match, player placement, kicks, scoring, the last penalty with
 * its high score, the options keyboard, the re-init countdown, keyboard shortcuts, the iRoom
 * helper cubes and the headset. Most tests begin with Game.Start, which points PlayerPrefs at a
 * new empty temporary file and loads the stadium, so none sees data saved by another. Time moves
 * forward only through Person.Wait and WaitUntil, so each assertion checks the game at a chosen
 * moment.
 */
using System.Linq;
using ValriTo.BeldaRix.LittleBoots.Avateering.Collisions;
using ValriTo.BeldaRix.LittleBoots.IRoom.VR;
using ValriTo.BeldaRix.LittleBoots.VR.HeadsetManagement;
using ValriTo.BeldaRix.LittleBoots.VR.PlayerController;
using ValriTo.BeldaRix.TrackingService.DataClient;
using ValriTo.BeldaRix.TrackingService.DataClient.Model;
using Valrito.ToachMove;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of the program, in the order of JOBS.md.</summary>
public class JobTests
{
    /// <summary>
    /// A foot velocity almost straight along +z with a slight lift, about 6 in size; used wherever
    /// a test only needs a plain forward kick.
    /// </summary>
    private static readonly Vector3 Straight = new Vector3(0, 0.1f, 6);

    [Fact]
    public void Splash_LoadsTheStadiumAfter2222Milliseconds()
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Splash);
        // The two waits bracket the 2.222 s in the test's name: at 2.15 s the splash is still
        // active, and by 2.30 s the stadium has replaced it.
        Person.Wait(2.15f);
        Assert.Equal(Scenes.Splash, SceneManager.GetActiveScene().name);
        Person.Wait(0.15f);
        Assert.Equal(Scenes.Stadium, SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void GazeElements_AnimateWhileLookedAndActivate()
    {
        Game.Start();
        Transform startBall = Game.Menu(0).GetChild(0);
        GazeGrowMaterialAnimation growMaterial = startBall.GetComponent<GazeGrowMaterialAnimation>();
        Assert.Equal("START", startBall.GetComponent<TextMesh>().text);

        // Gazes for 0.4 s with no stop condition: too short to activate the ball, but long enough
        // for it to grow past 0.33 from its resting 0.3 and take the looked material.
        Person.GazeAt(startBall, () => false, 0.4f);
        Assert.False(startBall.GetComponent<GazeButton>().IsActive);
        Assert.True(startBall.localScale.x > 0.33f);
        Assert.Same(growMaterial.LookedMaterial, startBall.GetComponent<Renderer>().material);
        // Looking straight up moves the gaze off the menu; 0.2 s later the ball must be back at
        // 0.3 with its idle material.
        Person.LookAt(Vector3.up * 100);
        Person.Wait(0.2f);
        Assert.Equal(0.3f, startBall.localScale.x, 4);
        Assert.Same(growMaterial.IdleMaterial, startBall.GetComponent<Renderer>().material);

        // Taken before activation so the same animator is read when ActivationSpeed goes to 1 and
        // then to -1 once the gaze leaves for 0.1 s.
        Animator animator = Game.Menu(1).GetChild(0).GetComponent<Animator>();
        Game.Activate(1);
        Assert.Equal(1f, animator.GetFloat("ActivationSpeed"));
        Assert.Contains("Activated", animator.TriggersSet);
        Person.LookAt(Vector3.up * 100);
        Person.Wait(0.1f);
        Assert.Equal(-1f, animator.GetFloat("ActivationSpeed"));
    }

    [Fact]
    public void StartBall_StartsAMatch()
    {
        Game.Start(3);
        Game.Activate(0);
        Assert.Equal("PENALTIES", Person.Board("Title"));
        Assert.Equal("KICK N: 01", Person.Board("KickNum"));
        Assert.Equal("SCORE: 000", Person.Board("Score"));
        // Starting a match hides the options panel and, as the next check shows, pushes the
        // options ball upward faster than 10.
        Assert.False(Game.Menu(2).gameObject.activeSelf);
        Assert.True(Game.Menu(1).GetChild(0).GetComponent<Rigidbody>().velocity.y > 10);
        Assert.True(Person.WaitUntil(() => Game.Ball != null, 1));
        // Start(3) leaves the generator at 2 once the first ball is out, so its count has already
        // dropped by one for the ball on the spot.
        Assert.Equal(2, Object.FindObjectOfType<BallGenerator>().NumOfPenalties);
    }

    [Fact]
    public void Player_IsPlacedBehindTheSpotAndMustStayBehindTheLine()
    {
        Game.Start();
        IroomPlayerController player = Object.FindObjectOfType<IroomPlayerController>();
        Transform body = player.MainAvatar.BodyRootJoint;
        Transform rightFoot = body.GetAvatarRightFootCollider().transform;
        Assert.True(player.IsVrReady);
        // Standing places the right foot 0.422 m behind the penalty spot along z.
        Assert.Equal(Scenes.PenaltyPosition.z - 0.422f, rightFoot.position.z, 3);
        Assert.Null(player.GetComponent<Rigidbody>());
        Assert.Null(body.GetAvatarLeftHandCollider().GetComponent<Rigidbody>());
        // The player and hand colliders carry no Rigidbody, while the foot has a fully frozen one
        // with a solid collider, so it can hit the ball without being moved by it.
        Assert.Equal(RigidbodyConstraints.FreezeAll, rightFoot.GetComponent<Rigidbody>().constraints);
        Assert.False(rightFoot.GetComponent<Collider>().isTrigger);

        // A foot 0.3 m behind, 0.12 m right of and 0.2 m above the spot counts as over the line:
        // after half a second there is still no ball and the board shows the warning.
        Person.Reach(TrackingServiceBodyJointTypes.RightFoot, Scenes.PenaltyPosition + new Vector3(0.12f, 0.2f, -0.3f));
        Game.Activate(0);
        Person.Wait(0.5f);
        Assert.Null(Game.Ball);
        Assert.Equal(new[] { "WARNING", "STAY BEHIND BALL", "LINE TO PLAY" }, new[] { "Title", "KickNum", "Score" }.Select(Person.Board));
        // Stepping back is enough for a ball to appear on the spot within 0.1 s, to within 1e-4 of
        // its position.
        Person.Stand();
        Person.Wait(0.1f);
        Assert.True(Vector3.Distance(Scenes.PenaltyPosition, Game.Ball.position) < 1e-4f);
        Assert.Equal("PENALTIES", Person.Board("Title"));
    }

    [Fact]
    public void Kick_SendsTheBallForwardAndContactsPlayTheBounce()
    {
        Game.Start();
        Game.Activate(0);
        Person.Kick(Straight);
        Transform ball = Game.Ball;
        Assert.True(ball.GetComponent<KickableBall>().Kicked);
        Assert.True(ball.GetComponent<Rigidbody>().velocity.z > 10);
        // The ball is silent right after the kick and only plays once it passes z = 24, so the
        // sound comes from a contact there, not from the kick.
        Assert.False(ball.GetComponent<AudioSource>().isPlaying);
        Assert.True(Person.WaitUntil(() => ball.position.z > 24, 3));
        Assert.True(ball.GetComponent<AudioSource>().isPlaying);

        // A swing across the ball's centre kicks as hard as a straight one of the same speed.
        Assert.True(Person.WaitUntil(() => Game.Ball == null, 5));
        // This foot velocity has size √(5.4² + 0.1² + 2.7²) ≈ 6.04, about Straight's ≈ 6.00, yet
        // points mostly sideways across the ball; the ball must still leave faster than 12.
        Person.Kick(new Vector3(5.4f, 0.1f, 2.7f));
        Assert.True(Game.Ball.GetComponent<Rigidbody>().velocity.magnitude > 12);
    }

    [Fact]
    public void Penalty_CountsTheBestZoneAndShowsTheNextKick()
    {
        Game.Start(3);
        Game.Activate(0);
        AudioSource crowd = Object.FindObjectOfType<CrowdReactioner>().GetComponent<AudioSource>();
        Person.Kick(new Vector3(1.5f, 0.1f, 6));
        Rigidbody ball = Game.Ball.GetComponent<Rigidbody>();
        Assert.True(Person.WaitUntil(() => ball.transform.position.z > 23, 2));
        Assert.True(crowd.isPlaying);
        // A score for zone 1 is offered by hand while the ball flies; the board later reads 003,
        // so the penalty's result is not simply this last call.
        Object.FindObjectOfType<GameManager>().TryAssignScore(1);
        float speedBeforeNet = ball.velocity.z;
        Assert.True(Person.WaitUntil(() => ball.transform.position.z > 24.2f, 1));
        // Once past z = 24.2 the forward speed must be below half of what it was just before,
        // which the test reads as the net catching the ball.
        Assert.True(ball.velocity.z < speedBeforeNet / 2);

        Assert.True(Person.WaitUntil(() => Game.Ball == null, 3));
        Assert.Equal("SCORE: 003", Person.Board("Score"));
        Assert.Equal("KICK N: 02", Person.Board("KickNum"));
        Transform keeper = Object.FindObjectOfType<GoalKeeper2>().transform;
        // The keeper is pushed 1 to the right; by the time the next ball appears it is back at x =
        // 0, so its position is reset for every penalty.
        keeper.position += Vector3.right;
        Assert.True(Person.WaitUntil(() => Game.Ball != null, 1));
        Assert.Equal(0f, keeper.position.x);
    }

    [Fact]
    public void LastPenalty_EndsTheMatchAndEntersTheTopThree()
    {
        Game.Start(2);
        Game.Activate(0);
        Game.Penalty(Straight);
        // With Start(2) the board still reads PENALTIES after the first kick and shows the
        // game-over lines only after the second.
        Assert.Equal("PENALTIES", Person.Board("Title"));
        Game.Penalty(Straight);
        Assert.Equal(new[] { "GAME OVER", "GAZE MENU BALLS", "TO PLAY AGAIN" }, new[] { "Title", "KickNum", "Score" }.Select(Person.Board));
        TextMesh best = Object.FindObjectOfType<ScoreboardManager>().transform.GetChild(0).Find("Score_0").GetComponent<TextMesh>();
        // The top slot holds the name cut to four letters, two spaces and the score padded to
        // three digits; the new entry is coloured (255, 91, 36) out of 255.
        Assert.EndsWith("TEST  002", best.text);
        Assert.Equal(new Color(1, 91f / 255f, 36f / 255f), best.color);
        Assert.Equal(".", Person.Board("Score_1"));

        BoxCollider startEntry = Game.Menu(0).GetComponent<BoxCollider>();
        Assert.True(Game.Menu(0).gameObject.activeSelf);
        // The menu comes back at once, but the start entry stays disabled for about 2 s before it
        // can be gazed again.
        Assert.False(startEntry.enabled);
        Person.Wait(2.1f);
        Assert.True(startEntry.enabled);

        // Setting the path to itself drops the cached values, so the reloaded scene reads the
        // scores back from the file and the check proves they were saved.
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        SceneManager.LoadScene(Scenes.Stadium);
        Person.Wait(0.1f);
        Assert.EndsWith("TEST  002", Person.Board("Score_0"));
    }

    [Fact]
    public void Options_TypeTheNameAndPenaltiesOnTheGazeKeyboard()
    {
        Game.Start();
        HiScoresManager scores = Object.FindObjectOfType<HiScoresManager>();
        // A score of 7 fills the top slot, so clearing the scores later has something to remove.
        scores.NewGameScore(7);
        Game.Activate(1);
        Transform panel = Game.Menu(2);
        Assert.True(panel.gameObject.activeSelf);

        Type(panel, "PlayerName", KeyCode.B, KeyCode.O);
        Assert.Equal("BO", PlayerData.Instance.PlayerName);
        Assert.Equal("BO", PlayerPrefs.GetString("PlayerName"));
        Type(panel, "NumPenalties", KeyCode.Alpha3);
        Assert.Equal(3, PlayerPrefs.GetInt("NumPenalties"));
        Assert.Equal(3, Object.FindObjectOfType<GameManager>().NumOfPenalties);
        // Typing X into the penalties box leaves NumPenalties at 0.
        Type(panel, "NumPenalties", KeyCode.X);
        Assert.Equal(0, PlayerData.Instance.NumPenalties);

        GazeButton clearScores = panel.Find("ClearScores").GetComponent<GazeButton>();
        // Clearing sets the first score to -1, removes its saved key and turns its line on the
        // board into a dot.
        Assert.True(Person.GazeAt(clearScores, () => clearScores.IsActive));
        Assert.Equal(-1, scores.HiScoresScores[0]);
        Assert.False(PlayerPrefs.HasKey("HiScoreScores_0"));
        Assert.Equal(".", Person.Board("Score_0"));
    }

    /// <summary>
    /// The box is gazed until it is active, then each key until the text changes; comparing with
    /// the text from before that key makes the helper fail if a key does nothing.
    /// </summary>
    private static void Type(Transform panel, string textBoxName, params KeyCode[] keys)
    {
        GazeTextBox textBox = panel.Find(textBoxName).GetComponent<GazeTextBox>();
        Assert.True(Person.GazeAt(textBox, () => textBox.IsActive));
        foreach (KeyCode key in keys)
        {
            string before = textBox.Text;
            Assert.True(Person.GazeAt(panel.Find("Key" + key), () => textBox.Text != before));
        }
    }

    [Fact]
    public void ReInit_CountsDownAndReloadsTheScene()
    {
        Game.Start();
        GameMenu menu = Object.FindObjectOfType<GameMenu>();
        // The countdown text sits two levels below the re-init countdown menu child.
        TextMesh countdown = Game.Menu(4).GetChild(0).GetChild(0).GetComponent<TextMesh>();
        Game.Activate(3);
        Person.Wait(0.6f);
        // 0.6 s after activation the text shows 20 s; 19.2 s later, 19.8 s in, it shows 01 s while
        // both menu entries stay disabled and the old menu is still the one found.
        Assert.Equal("Re-initializing game in 20s...", countdown.text);
        Person.Wait(19.2f);
        Assert.Equal("Re-initializing game in 01s...", countdown.text);
        Assert.False(Game.Menu(0).GetComponent<BoxCollider>().enabled || Game.Menu(1).GetComponent<BoxCollider>().enabled);
        Assert.True(menu == Object.FindObjectOfType<GameMenu>());
        Person.Wait(1f);
        // Checked with == rather than Assert.Null, since Unity's Object equality reports a
        // destroyed object as null while the C# reference remains.
        Assert.True(menu == null);
        Assert.NotNull(Object.FindObjectOfType<GameMenu>());
    }

    [Fact]
    public void Keys_BThrowsAFreeBallAndEscapeQuits()
    {
        Game.Start(2);
        Game.Activate(0);
        Assert.True(Person.WaitUntil(() => Game.Ball != null, 1));
        Input.Press(KeyCode.B);
        Person.Wait(0.05f);
        // Start(2) with a ball out leaves the count at 1, by the same drop seen when a match
        // starts, so 1 after B shows that the free ball used no penalty.
        Assert.Equal(1, Object.FindObjectOfType<BallGenerator>().NumOfPenalties);
        // The penalty ball is a child of the generator, so the only ball with no parent is the
        // free one.
        Rigidbody freeBall = Object.FindObjectsOfType<KickableBall>().Single(b => b.transform.parent == null).GetComponent<Rigidbody>();
        freeBall.transform.position = new Vector3(0, 0, 81);
        freeBall.velocity = Vector3.forward;
        Person.Wait(0.05f);
        // A ball placed at z = 81 and moving forward must be stopped within 0.05 s.
        Assert.Equal(Vector3.zero, freeBall.velocity);

        Input.Press(KeyCode.Escape);
        Person.Wait(0.02f);
        Assert.True(Engine.QuitRequested);
        // The engine is one static world shared by all tests, so the quit flag is cleared for the
        // tests that follow.
        Engine.QuitRequested = false;
    }

    [Fact]
    public void IRoomHelpers_ReactToTheAvatar()
    {
        Game.Start();
        Renderer blueCube = Object.FindObjectOfType<BlueCubes>().GetComponent<Renderer>();
        Assert.Equal(Color.blue, blueCube.material.color);
        Person.Reach(TrackingServiceBodyJointTypes.LeftHand, blueCube.transform.position);
        Person.Wait(0.04f);
        // A left hand on the cube pushes red above half and leaves green at 0; a right foot sets
        // red to 0 and blue under half; standing away for 0.3 s restores plain blue.
        Assert.True(blueCube.material.color.r > 0.5f && blueCube.material.color.g == 0);
        Person.Stand();
        Person.Wait(0.3f);
        Person.Reach(TrackingServiceBodyJointTypes.RightFoot, blueCube.transform.position);
        Person.Wait(0.04f);
        Assert.True(blueCube.material.color.r == 0 && blueCube.material.color.b < 0.5f);
        Person.Stand();
        Person.Wait(0.3f);
        Assert.Equal(Color.blue, blueCube.material.color);

        Transform arrow = Object.FindObjectOfType<GirelloArrow>().transform;
        // The arrow must shrink below 0.05 within 1.1 s and be back near 0.5 half a second later,
        // so its height keeps changing over time.
        Assert.True(Person.WaitUntil(() => arrow.localScale.y < 0.05f, 1.1f));
        Person.Wait(0.5f);
        Assert.Equal(0.5f, arrow.localScale.y, 1);

        GameManager manager = Object.FindObjectOfType<GameManager>();
        // A right hand on the scene-change cube reloads the scene: the old manager reads as
        // destroyed and a new one exists.
        Person.Reach(TrackingServiceBodyJointTypes.RightHand, Object.FindObjectOfType<ChangeSceneCubes>().transform.position);
        Person.Wait(0.1f);
        Assert.True(manager == null);
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void Headset_IsTheMainCameraAndReadyClearsItsRotation()
    {
        // The body starts unseen so the camera can be turned before the player is ready; once the
        // person stands, the camera's local rotation must be back to identity.
        TrackedBody.IsSeen = false;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Stadium);
        Person.Wait(0.1f);
        Transform head = Camera.main.transform;
        head.localRotation = Quaternion.Euler(0, 90, 0);
        Person.Stand();
        Person.Wait(0.1f);
        Assert.Equal(Quaternion.identity, head.localRotation);

        HeadsetManager headset = Object.FindObjectOfType<HeadsetManager>();
        Person.LookAt(Vector3.zero);
        // The headset manager reports the main camera's world position and rotation.
        Assert.Equal(head.position, headset.PositionInGame);
        Assert.Equal(head.rotation, headset.OrientationInGame);
    }
}
