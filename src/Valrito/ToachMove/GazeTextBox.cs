using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Text box that the user selects by gaze and writes in with the gaze keyboard. Its text is shown on
	/// its TextMesh.
	/// </summary>
	/// <seealso cref="Valrito.ToachMove.GazeInteractibleInputElement" />
	public class GazeTextBox : GazeInteractibleInputElement, IGazeInputKeyboardGetter
	{
		[Tooltip("Text of the box")]
		public string Text;

		protected override void Start()
		{
			base.Start();

			GetComponentInChildren<TextMesh>().text = Text;
		}

		/// <summary>
		/// A box of an unloaded scene no longer receives the keys.
		/// </summary>
		void OnDestroy()
		{
			if (GazeKeyboardKey.Receiver == (IGazeInputKeyboardGetter)this)
				GazeKeyboardKey.Receiver = null;
		}

		/// <summary>
		/// Activating the box makes it the one that the gaze keyboard writes in.
		/// </summary>
		protected override void Activate(bool fromOutside = false)
		{
			base.Activate(fromOutside);

			GazeKeyboardKey.Receiver = this;
		}

		/// <summary>
		/// A letter or a digit adds its character, Backspace removes the last one.
		/// </summary>
		public void OnKeyPressed(KeyCode key)
		{
			if (key >= KeyCode.A && key <= KeyCode.Z)
				Text += (char)('A' + (key - KeyCode.A));
			else if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
				Text += (char)('0' + (key - KeyCode.Alpha0));
			else if (key == KeyCode.Backspace && Text.Length > 0)
				Text = Text.Substring(0, Text.Length - 1);
			else
				return;

			GetComponentInChildren<TextMesh>().text = Text;
			OnInputChanged.Invoke(this);
		}
	}
}
