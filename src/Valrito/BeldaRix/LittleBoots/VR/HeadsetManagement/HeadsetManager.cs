using UnityEngine;

namespace ValriTo.BeldaRix.LittleBoots.VR.HeadsetManagement
{
	/// <summary>
	/// Base class of the components that connect the game to the headset the player wears.
	/// </summary>
	public abstract class HeadsetManager : MonoBehaviour
	{
		/// <summary>
		/// Position of the headset in the game world.
		/// </summary>
		public abstract Vector3 PositionInGame { get; }

		/// <summary>
		/// Orientation of the headset in the game world.
		/// </summary>
		public abstract Quaternion OrientationInGame { get; }

		/// <summary>
		/// Sets the headset up for use in the IRoom.
		/// </summary>
		public abstract void InitForIRoom();

		/// <summary>
		/// Makes the current view the forward one, returning the correction applied.
		/// </summary>
		public abstract Quaternion ResetView();
	}
}
