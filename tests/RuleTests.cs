/*
 * Checks the finer rules the feature tests rest on: high-score ordering and ties, the
 * clear-on-startup flag, gaze timing with its rest and the Fire1 alternative, limits on the kick's
 * velocity, a nudged ball counting as kicked, and scoreboard formatting. Each test starts from
 * Game.Start's empty PlayerPrefs file and loaded stadium, and drives time with Person.Wait and
 * WaitUntil.
 */
using System;
using Valrito.ToachMove;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void NewGameScore_KeepsTheTopThreeWithTheOlderAboveOnATie()
    {
        Game.Start();
        HiScoresManager scores = Object.FindObjectOfType<HiScoresManager>();
        Assert.Equal(0, scores.NewGameScore(5));
        Assert.Equal(0, scores.NewGameScore(9));
        PlayerData.Instance.PlayerName = "LATE";
        // Trace: 5 takes slot 0, then 9 goes above it; LATE's 5 ties and lands in slot 2 below the
        // older 5; 7 takes slot 1 and pushes LATE's 5 out; 1 returns 3, meaning it is not kept.
        Assert.Equal(2, scores.NewGameScore(5));
        Assert.Equal(1, scores.NewGameScore(7));
        Assert.Equal(3, scores.NewGameScore(1));
        Assert.Equal(new[] { 9, 7, 5 }, scores.HiScoresScores);
        Assert.Equal(new[] { "TESTER", "LATE", "TESTER" }, scores.HiScoresNames);
    }

    [Fact]
    public void ClearOnStartup_WipesPlayerPrefs()
    {
        Game.Start();
        Object.FindObjectOfType<HiScoresManager>().NewGameScore(4);
        // The stadium is built and the flag set before anything reads the prefs; afterwards
        // neither the name nor the score of 4 saved earlier remains.
        SceneManager.RegisterScene("Cleared", () =>
        {
            Scenes.BuildStadium();
            Object.FindObjectOfType<HiScoresManager>().ClearOnStartup = true;
        });
        SceneManager.LoadScene("Cleared");
        Person.Wait(0.1f);
        Assert.False(PlayerPrefs.HasKey("PlayerName"));
        Assert.Equal(".", Person.Board("Score_0"));
    }

    [Fact]
    public void GazeElement_ActivatesAfterInteractionTimeThenRestsAndTakesFire1OnlyWithoutPureGaze()
    {
        Game.Start();
        Game.Activate(1);
        GazeKeyboardKey key = Game.Menu(2).Find("KeyA").GetComponent<GazeKeyboardKey>();
        int activations = 0;
        key.OnActivation.AddListener(element => activations++);

        Person.GazeAt(key, () => false, 0.5f);
        LookAway(0.1f);
        Person.GazeAt(key, () => false, 0.5f);
        // Two 0.5 s gazes split by 0.1 s away give nothing, so looking away restarts the timer;
        // 0.3 s more of steady gaze, 0.8 s in all, activates the key.
        Assert.Equal(0, activations);
        Assert.True(Person.GazeAt(key, () => activations == 1, 0.3f));
        Person.GazeAt(key, () => false, 1.1f);
        // After activating, the key rests through a further 1.1 s of gaze and activates again
        // within the next 0.4 s.
        Assert.Equal(1, activations);
        Assert.True(Person.GazeAt(key, () => activations == 2, 0.4f));

        LookAway(1);
        Input.Press("Fire1");
        LookAway(0.05f);
        Person.GazeAt(key, () => false, 0.1f);
        Input.Press("Fire1");
        Person.GazeAt(key, () => false, 0.05f);
        // With the default PureGaze, Fire1 does nothing, whether pressed while looking away or
        // while gazing; after PureGaze is turned off, one press while gazing activates.
        Assert.Equal(2, activations);
        key.PureGaze = false;
        Input.Press("Fire1");
        Person.GazeAt(key, () => false, 0.05f);
        Assert.Equal(3, activations);
    }

    private static void LookAway(float seconds)
    {
        Person.LookAt(Vector3.up * 100);
        Person.Wait(seconds);
    }

    [Fact]
    public void Kick_PushesForwardNeverDownAndLiftsLessOnACentralHit()
    {
        Game.Start(3);
        Game.Activate(0);
        Vector3 weak = KickVelocity(new Vector3(0, -1, 0.5f));
        // Even a foot moving down and barely forward gives the ball at least 1.533 forward and no
        // downward speed.
        Assert.True(weak.z >= 1.533f);
        Assert.True(weak.y >= 0);
        float central = KickVelocity(new Vector3(0, 2, 6)).y;
        float offCentre = KickVelocity(new Vector3(1, 2, 6)).y;
        // A foot 1 to the side of centre must lift the ball more than twice as much as a central
        // one; the message shows both values if it does not.
        Assert.True(offCentre > 2 * central, central + " / " + offCentre);
    }

    /// <summary>
    /// The velocity is read right after the kick, then the penalty is waited out so the next call
    /// kicks a fresh ball; Start(3) gives the three balls this test uses.
    /// </summary>
    private static Vector3 KickVelocity(Vector3 footVelocity)
    {
        Person.Kick(footVelocity);
        Vector3 velocity = Game.Ball.GetComponent<Rigidbody>().velocity;
        Assert.True(Person.WaitUntil(() => Game.Ball == null, 5));
        return velocity;
    }

    [Fact]
    public void Ball_MovedOffTheSpotCountsAsKickedAndEndsWithItsLifetime()
    {
        Game.Start();
        Game.Activate(0);
        Assert.True(Person.WaitUntil(() => Game.Ball != null, 1));
        Transform ball = Game.Ball;
        ball.position += new Vector3(0, 0, 0.5f);
        Person.Wait(2.8f);
        // Nudging the ball 0.5 forward makes it count as kicked; it is gone between 2.8 and 3.2 s
        // later, and only then does the board move to kick 2.
        Assert.True(ball.GetComponent<KickableBall>().Kicked);
        Assert.Equal("KICK N: 01", Person.Board("KickNum"));
        Person.Wait(0.4f);
        Assert.True(ball == null);
        Assert.Equal("KICK N: 02", Person.Board("KickNum"));
    }

    [Fact]
    public void Scoreboard_PadsNumbersCutsNamesAndDotsEmptySlots()
    {
        Game.Start();
        ScoreboardManager board = Object.FindObjectOfType<ScoreboardManager>();
        board.SetScoreString(5);
        board.SetPenaltiesNumString(3);
        Assert.Equal("SCORE: 005", Person.Board("Score"));
        Assert.Equal("KICK N: 03", Person.Board("KickNum"));
        board.SetHighScores(new[] { new DateTime(2026, 12, 13, 16, 5, 9), new DateTime(), new DateTime() },
                            new[] { "ALEXANDER", null, null }, new[] { 7, -1, -1 });
        // The date comes first as day/month/year and hour:minute:second, a nine-letter name keeps
        // its first four letters plus two spaces, and the score is padded to three digits; a slot
        // with score -1 and no name shows a dot.
        Assert.Equal("13/12/2026 16:05:09 ALEX  007", Person.Board("Score_0"));
        Assert.Equal(".", Person.Board("Score_1"));
    }
}
