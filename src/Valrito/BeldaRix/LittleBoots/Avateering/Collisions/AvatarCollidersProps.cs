/*
 * Recognises the avatar's hand and foot colliders by the names their objects carry. ColliderName
 * builds the name, which IroomAvatar gives the collider objects it creates, so the Is checks
 * compare a collider's object name with it and the Get extensions search a body root's children
 * for the first match. Only the four hand and foot joints have checks.
 */
using System.Linq;
using ValriTo.BeldaRix.TrackingService.DataClient.Model;
using UnityEngine;

namespace ValriTo.BeldaRix.LittleBoots.Avateering.Collisions
{
	/// <summary>
	/// Tells the avatar's colliders apart by the names that the avatar gives their objects.
	/// </summary>
	public static class AvatarCollidersProps
	{
		/// <summary>
		/// Name of the object that carries the collider of that joint.
		/// </summary>
		public static string ColliderName(TrackingServiceBodyJointTypes jointType)
		{
			// For LeftFoot this gives "AvatarLeftFootCollider"; renaming a collider object takes
			// it out of every check below.
			return "Avatar" + jointType + "Collider";
		}

		public static bool IsAvatarCollider(Collider collider)
		{
			// True only for the four hand and foot names; any other collider, even one under the
			// avatar, gives false.
			return IsAvatarLeftHandCollider(collider) || IsAvatarRightHandCollider(collider) ||
			       IsAvatarLeftFootCollider(collider) || IsAvatarRightFootCollider(collider);
		}

		public static bool IsAvatarLeftHandCollider(Collider collider)
		{
			return collider.gameObject.name == ColliderName(TrackingServiceBodyJointTypes.LeftHand);
		}

		public static bool IsAvatarRightHandCollider(Collider collider)
		{
			return collider.gameObject.name == ColliderName(TrackingServiceBodyJointTypes.RightHand);
		}

		public static bool IsAvatarLeftFootCollider(Collider collider)
		{
			return collider.gameObject.name == ColliderName(TrackingServiceBodyJointTypes.LeftFoot);
		}

		public static bool IsAvatarRightFootCollider(Collider collider)
		{
			return collider.gameObject.name == ColliderName(TrackingServiceBodyJointTypes.RightFoot);
		}

		public static Collider GetAvatarLeftHandCollider(this Transform bodyRootJoint)
		{
			// First throws InvalidOperationException when no collider under the root carries the
			// name, for example before the avatar's Awake has built its joints.
			return bodyRootJoint.GetComponentsInChildren<Collider>().First(IsAvatarLeftHandCollider);
		}

		public static Collider GetAvatarRightHandCollider(this Transform bodyRootJoint)
		{
			return bodyRootJoint.GetComponentsInChildren<Collider>().First(IsAvatarRightHandCollider);
		}

		public static Collider GetAvatarLeftFootCollider(this Transform bodyRootJoint)
		{
			return bodyRootJoint.GetComponentsInChildren<Collider>().First(IsAvatarLeftFootCollider);
		}

		public static Collider GetAvatarRightFootCollider(this Transform bodyRootJoint)
		{
			return bodyRootJoint.GetComponentsInChildren<Collider>().First(IsAvatarRightFootCollider);
		}
	}
}
