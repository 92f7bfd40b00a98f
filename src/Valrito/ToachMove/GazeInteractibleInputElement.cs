using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Base of the animated gaze elements that take input from the user.
	/// </summary>
	/// <seealso cref="Valrito.ToachMove.GazeInterAnimatedElement" />
	public abstract class GazeInteractibleInputElement : GazeInterAnimatedElement
	{
		[Tooltip("Elements to notify when the value of this element changes")]
		public InteractibleInputChangedEvent OnInputChanged;
	}
}
