using System.IO;
using Valrito.ToachMove;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The stadium as the example builds it, with fresh PlayerPrefs, played through the example's person.</summary>
static class Game
{
    /// <summary>Loads the stadium with the person standing and ready, and waits until the menu is clickable.</summary>
    public static void Start(int penalties = 2)
    {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        PlayerData.Instance.NumPenalties = penalties;
        PlayerData.Instance.PlayerName = "TESTER";
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Stadium);
        Person.Stand();
        Person.Wait(2.1f);
    }

    /// <summary>GameMenu's child: 0 start, 1 options, 2 options panel, 3 re-init, 4 countdown.</summary>
    public static Transform Menu(int child) => Object.FindObjectOfType<GameMenu>().transform.GetChild(child);

    public static T Element<T>(Transform entryOrElement) => entryOrElement.GetComponentInChildren<T>();

    /// <summary>Gazes at the menu entry's ball until it activates.</summary>
    public static void Activate(int menuChild) =>
        Assert.True(Person.GazeAt(Menu(menuChild).GetChild(0), () => !Menu(menuChild).GetComponent<BoxCollider>().enabled));

    public static Transform Generator => Object.FindObjectOfType<BallGenerator>().transform;

    public static Transform Ball => Generator.childCount > 0 ? Generator.GetChild(0) : null;

    /// <summary>Kicks the next ball and waits until its penalty ends.</summary>
    public static void Penalty(Vector3 footVelocity)
    {
        Person.Kick(footVelocity);
        Assert.True(Person.WaitUntil(() => Generator.childCount == 0, 10));
    }
}
