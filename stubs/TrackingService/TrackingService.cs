// Stand-in for the body-tracking service (its sensors and server are a device, not rebuilt here):
// it holds the latest tracked body, which the host part (the person in front of the sensors) sets
// and the player's avatar reads.
using System.Collections.Generic;
using UnityEngine;

namespace ValriTo.BeldaRix.TrackingService.DataClient.Model
{
    public enum TrackingServiceBodyJointTypes
    {
        LeftHand,
        RightHand,
        LeftFoot,
        RightFoot
    }
}

namespace ValriTo.BeldaRix.TrackingService.DataClient
{
    using Model;

    public static class TrackedBody
    {
        private static readonly Dictionary<TrackingServiceBodyJointTypes, Vector3> s_joints = new Dictionary<TrackingServiceBodyJointTypes, Vector3>();

        /// <summary>True while the sensors see a body.</summary>
        public static bool IsSeen { get; set; }

        /// <summary>The joint's position in tracking space.</summary>
        public static Vector3 GetJointPosition(TrackingServiceBodyJointTypes joint) =>
            s_joints.TryGetValue(joint, out Vector3 position) ? position : Vector3.zero;

        public static void SetJointPosition(TrackingServiceBodyJointTypes joint, Vector3 position) => s_joints[joint] = position;
    }
}
