using System;
using UnityEngine.Events;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Event raised with the input element whose value has just changed.
	/// </summary>
	[Serializable]
	public class InteractibleInputChangedEvent : UnityEvent<GazeInteractibleInputElement>
	{
	}
}
