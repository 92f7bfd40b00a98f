using System;
using System.Globalization;
using System.Linq;
using ValriTo.BeldaRix.LittleBoots.VR.PlayerController;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game as Unity would from its scenes and plays one whole match as the person: gazes at
/// the start ball, stands behind the ball and kicks each penalty with the right foot.
/// Arguments: the foot's velocity through the ball, x,y,z in m/s, one a penalty; the last one is
/// repeated for the rest of the match.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Vector3[] swings = args.Select(arg => arg.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                               .Select(v => new Vector3(v[0], v[1], v[2])).DefaultIfEmpty(new Vector3(0.3f, 0.1f, 6)).ToArray();

        Scenes.Register();
        SceneManager.LoadScene(Scenes.Splash);
        Person.Stand();
        Person.WaitUntil(() => Object.FindObjectOfType<IroomPlayerController>()?.IsVrReady == true, 10);
        Transform startBall = Object.FindObjectOfType<GameMenu>().transform.GetChild(0).GetChild(0);
        if (!Person.GazeAt(startBall, () => Person.Board("Title") == "PENALTIES"))
            throw new InvalidOperationException("The match did not start.");

        Transform generator = Object.FindObjectOfType<BallGenerator>().transform;
        for (int kick = 0; Person.Board("Title") != "GAME OVER"; kick++)
        {
            Person.Kick(swings[Math.Min(kick, swings.Length - 1)]);
            Person.WaitUntil(() => generator.childCount == 0, 10);
            Console.WriteLine("{0} | {1} | {2}", Person.Board("Title"), Person.Board("KickNum"), Person.Board("Score"));
        }
        for (int i = 0; i < 3; i++)
            Console.WriteLine(Person.Board("Score_" + i));

        Input.Press(KeyCode.Escape);
        Person.WaitUntil(() => Engine.QuitRequested, 1);
    }
}
