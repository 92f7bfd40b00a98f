/*
 * Builds the player's body as a tree of joint objects and keeps it on the tracked positions. Awake
 * creates BodyRoot and, for each hand and foot, a joint object with a child carrying a Rigidbody
 * and a trigger collider named through AvatarCollidersProps.ColliderName. Update then copies each
 * joint's tracked position into its local position every frame. Tracked coordinates are thus taken
 * relative to BodyRoot, which Awake places at the avatar's origin under the player rig.
 */
using System.Collections.Generic;
using ValriTo.BeldaRix.LittleBoots.Avateering.Collisions;
using ValriTo.BeldaRix.TrackingService.DataClient;
using ValriTo.BeldaRix.TrackingService.DataClient.Model;
using UnityEngine;

namespace ValriTo.BeldaRix.LittleBoots.Avateering
{
	/// <summary>
	/// The player's body: one joint under BodyRootJoint for each tracked joint, placed from the tracking
	/// service every frame. Each hand and foot carries a trigger collider with a Rigidbody on a child object.
	/// </summary>
	public class IroomAvatar : MonoBehaviour
	{
		/// <summary>
		/// Filled only in Awake with the four joints; never changed afterwards.
		/// </summary>
		private readonly Dictionary<TrackingServiceBodyJointTypes, Transform> m_joints = new Dictionary<TrackingServiceBodyJointTypes, Transform>();

		public Transform BodyRootJoint { get; private set; }

		void Awake()
		{
			BodyRootJoint = new GameObject("BodyRoot").transform;
			// Passing false keeps BodyRoot at the avatar's origin, so tracked positions map onto
			// the avatar without an offset.
			BodyRootJoint.SetParent(transform, false);

			foreach (TrackingServiceBodyJointTypes jointType in new[] { TrackingServiceBodyJointTypes.LeftHand, TrackingServiceBodyJointTypes.RightHand,
			                                                            TrackingServiceBodyJointTypes.LeftFoot, TrackingServiceBodyJointTypes.RightFoot })
			{
				Transform joint = new GameObject(jointType.ToString()).transform;
				joint.SetParent(BodyRootJoint, false);
				m_joints[jointType] = joint;

				GameObject colliderObject = new GameObject(AvatarCollidersProps.ColliderName(jointType));
				colliderObject.transform.SetParent(joint, false);
				colliderObject.AddComponent<Rigidbody>();
				if (jointType == TrackingServiceBodyJointTypes.LeftFoot || jointType == TrackingServiceBodyJointTypes.RightFoot)
					colliderObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.26f);
				else
					colliderObject.AddComponent<SphereCollider>().radius = 0.06f;
				// Each object has one collider, the one just added; as a trigger it reports
				// overlaps without pushing the ball.
				colliderObject.GetComponent<Collider>().isTrigger = true;
			}
		}

		void Update()
		{
			foreach (KeyValuePair<TrackingServiceBodyJointTypes, Transform> joint in m_joints)
				joint.Value.localPosition = TrackedBody.GetJointPosition(joint.Key);
		}

		public Transform GetJointTransform(TrackingServiceBodyJointTypes jointType)
		{
			// Throws KeyNotFoundException for any joint other than the four, or before Awake has
			// run.
			return m_joints[jointType];
		}
	}
}
