using ValriTo.BeldaRix.LittleBoots.Avateering;
using ValriTo.BeldaRix.LittleBoots.VR.HeadsetManagement;
using ValriTo.BeldaRix.TrackingService.DataClient;
using UnityEngine;

namespace ValriTo.BeldaRix.LittleBoots.VR.PlayerController
{
	/// <summary>
	/// The player's rig: a CharacterController with a Rigidbody, the headset in its children and the avatar
	/// that follows the tracked body.
	/// </summary>
	[RequireComponent(typeof(CharacterController))]
	public class IroomPlayerController : MonoBehaviour
	{
		private HeadsetManager m_headset;

		public CharacterController CharController { get; private set; }

		public IroomAvatar MainAvatar { get; private set; }

		/// <summary>
		/// True once the headset has been set up and the tracking service sees a body.
		/// </summary>
		public bool IsVrReady { get; private set; }

		void Awake()
		{
			CharController = GetComponent<CharacterController>();

			GameObject avatarObject = new GameObject("Avatar");
			avatarObject.transform.SetParent(transform, false);
			MainAvatar = avatarObject.AddComponent<IroomAvatar>();
		}

		void Start()
		{
			m_headset = GetComponentInChildren<HeadsetManager>();
			m_headset.InitForIRoom();
		}

		/// <summary>
		/// Checked after every Update, so the avatar has already placed its joints when the game sees the player ready.
		/// </summary>
		void LateUpdate()
		{
			if (!IsVrReady && TrackedBody.IsSeen)
			{
				IsVrReady = true;
				m_headset.ResetView();
			}
		}
	}
}
