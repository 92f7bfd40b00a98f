using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Component that provides behaviour for animated buttons that trigger an event when the user
	/// looks at them long enough or pushes Fire1 key while they are being looked at.
	/// </summary>
	/// <seealso cref="Valrito.ToachMove.GazeInterAnimatedElement" />
	public class GazeButton : GazeInterAnimatedElement
	{
		[Tooltip("Label of the button")]
		public string Label;

		protected override void Start()
		{
			base.Start();

			// Needs a TextMesh on this object or a child, otherwise this throws. The label is
			// applied after base.Start's Reset.
			GetComponentInChildren<TextMesh>().text = Label;
		}
	}
}
