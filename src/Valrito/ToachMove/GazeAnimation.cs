using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Base class for the animations performed by objects that react to the user looking at said objects
	/// </summary>
	public abstract class GazeAnimation : MonoBehaviour
	{
		/// <summary>
		/// Performed on each frame when the object is in a dead times, which occurs after the look-based activation of an element
		/// but not a look-away one.
		/// </summary>
		/// <param name="stateTimeFactor">Variable indicating the ratio between the time we've the object has been in this state and the
		/// time it should be on it (how near it is to finishing the stage).</param>
		public abstract void DeadTimeUpdate(float stateTimeFactor);

		/// <summary>
		/// Performed on each frame when the user is looking at the element and it is not activated yet.
		/// </summary>
		/// <param name="stateTimeFactor">Variable indicating the ratio between the time we've the object has been in this state and the
		/// time it should be on it (how near it is to finishing the stage).</param>
		public abstract void LookedUpdate(float stateTimeFactor);

		/// <summary>
		/// Performed on each frame when the user is not looking at the element and it is not activated yet
		/// (idle state).
		/// </summary>
		/// <param name="stateTimeFactor">Variable indicating the ratio between the time we've the object has been in this state and the
		/// time it should be on it (how near it is to finishing the stage).</param>
		public abstract void NonLookedUpdate(float stateTimeFactor);

		/// <summary>
		/// Performed on each frame when the element has been activated.
		/// </summary>
		/// <param name="stateTimeFactor">Variable indicating the ratio between the time we've the object has been in this state and the
		/// time it should be on it (how near it is to finishing the stage).</param>
		public abstract void ActivatedUpdate(float stateTimeFactor);

		/// <summary>
		/// Called at the moment when the element activates.
		/// </summary>
		public abstract void Activate();

		/// <summary>
		/// Called at the moment when the element deactivates (after the activated state).
		/// </summary>
		public abstract void Deactivate();

		/// <summary>
		/// Called to set the object to initial status on scene initialization.
		/// </summary>
		public abstract void Reset();

		/// <summary>
		/// Called every time the user either starts looking at the object or stops doing so.
		/// </summary>
		/// <param name="lookedStatus">True if the object is now being looked at; false otherwise.</param>
		public abstract void IsLookedChanged(bool lookedStatus);
	}
}
