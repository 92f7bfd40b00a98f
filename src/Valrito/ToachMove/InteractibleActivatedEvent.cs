using System;
using UnityEngine.Events;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Event raised with the element that the user has just activated.
	/// </summary>
	[Serializable]
	public class InteractibleActivatedEvent : UnityEvent<GazeInteractibleElement>
	{
	}
}
