using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Key of the gaze keyboard: when the user activates it, it sends its key to the input element that
	/// the user activated last.
	/// </summary>
	/// <seealso cref="Valrito.ToachMove.GazeButton" />
	public class GazeKeyboardKey : GazeButton
	{
		/// <summary>
		/// The element that receives the keys, set when the user activates it.
		/// </summary>
		public static IGazeInputKeyboardGetter Receiver;

		[Tooltip("Key sent by this key of the keyboard")]
		public KeyCode Key;

		protected override void Activate(bool fromOutside = false)
		{
			base.Activate(fromOutside);

			if (Receiver != null)
				Receiver.OnKeyPressed(Key);
		}
	}
}
