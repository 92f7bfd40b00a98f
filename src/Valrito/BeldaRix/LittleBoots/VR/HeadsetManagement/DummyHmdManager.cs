using UnityEngine;

namespace ValriTo.BeldaRix.LittleBoots.VR.HeadsetManagement
{
	/// <summary>
	/// Headset manager that simply relies on the main camera, for use when no real headset is present.
	/// </summary>
	public class DummyHmdManager : HeadsetManager
	{
		public override Vector3 PositionInGame
		{
			get
			{
				// Requires a camera tagged MainCamera, because Camera.main is null otherwise.
				return Camera.main.transform.position;
			}
		}

		public override Quaternion OrientationInGame
		{
			get
			{
				return Camera.main.transform.rotation;
			}
		}

		public override void InitForIRoom()
		{
		}

		public override Quaternion ResetView()
		{
			// Only the local rotation is cleared, and the returned correction is always identity.
			Camera.main.transform.localRotation = Quaternion.identity;

			return Quaternion.identity;
		}
	}
}
