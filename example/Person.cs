using System;
using ValriTo.BeldaRix.LittleBoots.VR.PlayerController;
using ValriTo.BeldaRix.TrackingService.DataClient;
using ValriTo.BeldaRix.TrackingService.DataClient.Model;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The person in the headset and in front of the sensors, played through the stand-ins: each call
/// moves the tracked body or the headset and lets the engine's frames run.
/// </summary>
public static class Person
{
    public const float FrameTime = 1f / 60;

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
            Engine.Frame(FrameTime);
    }

    /// <summary>Runs frames until the condition holds; false if the time ran out first.</summary>
    public static bool WaitUntil(Func<bool> condition, float timeout)
    {
        for (float t = 0; !condition(); t += FrameTime)
        {
            if (t > timeout)
                return false;
            Engine.Frame(FrameTime);
        }
        return true;
    }

    /// <summary>Stands in front of the sensors, feet together and hands down.</summary>
    public static void Stand()
    {
        TrackedBody.IsSeen = true;
        Move(TrackingServiceBodyJointTypes.LeftHand, new Vector3(-0.35f, 1, 0));
        Move(TrackingServiceBodyJointTypes.RightHand, new Vector3(0.35f, 1, 0));
        Move(TrackingServiceBodyJointTypes.LeftFoot, new Vector3(-0.12f, 0.1f, 0));
        Move(TrackingServiceBodyJointTypes.RightFoot, new Vector3(0.12f, 0.1f, 0));
    }

    /// <summary>Puts the joint at a point of the game world, through the tracking space of the player's rig.</summary>
    public static void Reach(TrackingServiceBodyJointTypes joint, Vector3 worldPoint)
    {
        Move(joint, worldPoint - Object.FindObjectOfType<IroomPlayerController>().transform.position);
    }

    public static void Move(TrackingServiceBodyJointTypes joint, Vector3 trackedPosition)
    {
        TrackedBody.SetJointPosition(joint, trackedPosition);
    }

    public static void LookAt(Vector3 point)
    {
        Transform head = Camera.main.transform;
        head.rotation = Quaternion.LookRotation(point - head.position);
    }

    /// <summary>Keeps the headset turned to the object until the condition holds.</summary>
    public static bool GazeAt(Component target, Func<bool> until, float timeout = 10)
    {
        return WaitUntil(() =>
        {
            LookAt(target.transform.position);
            return until();
        }, timeout);
    }

    /// <summary>Waits for the ball on the spot, swings the right foot through its centre at that velocity, then stands again.</summary>
    public static void Kick(Vector3 footVelocity)
    {
        Transform generator = Object.FindObjectOfType<BallGenerator>().transform;
        if (!WaitUntil(() => generator.childCount > 0, 10))
            throw new InvalidOperationException("No ball on the spot: " + Board("Title"));
        Wait(0.5f);
        Vector3 ball = generator.GetChild(0).position;
        for (float t = -0.4f; t < 0.2f; t += FrameTime)
        {
            Reach(TrackingServiceBodyJointTypes.RightFoot, ball + footVelocity * t);
            Engine.Frame(FrameTime);
        }
        Stand();
    }

    /// <summary>The scoreboard's line of that name: Title, KickNum, Score or Score_0 to Score_2.</summary>
    public static string Board(string line)
    {
        return Object.FindObjectOfType<ScoreboardManager>().transform.GetChild(0).Find(line).GetComponent<TextMesh>().text;
    }
}
