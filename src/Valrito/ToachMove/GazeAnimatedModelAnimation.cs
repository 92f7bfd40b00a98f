using UnityEngine;

namespace Valrito.ToachMove
{

	/// <summary>
	/// Animation for ElementGaze component to perform on animated 3D meshes.
	/// </summary>
	/// <seealso cref="Valrito.ToachMove.GazeAnimation" />
	public class GazeAnimatedModelAnimation : GazeAnimation
	{
		/// <summary>
		/// The controller must define the triggers "Activated" and "Reset" and the float
		/// "ActivationSpeed".
		/// </summary>
		[Tooltip("Animator controller of the element")]
		public Animator AnimatorController;

		public override void DeadTimeUpdate(float stateTimeFactor)
		{
			// This animation doesn't need any per-frame update
		}

		public override void LookedUpdate(float stateTimeFactor)
		{
			// This animation doesn't need any per-frame update
		}

		public override void NonLookedUpdate(float stateTimeFactor)
		{
			// This animation doesn't need any per-frame update
		}

		public override void ActivatedUpdate(float stateTimeFactor)
		{
			// This animation doesn't need any per-frame update
		}

		public override void Activate()
		{
			// Fires once per activation. None of the per-frame hooks touch the Animator.
			AnimatorController.SetTrigger("Activated");
		}

		public override void Deactivate()
		{
			// NOTE: This animation should change automatically after going through the activated state,
			// using the animation controller
		}

		public override void Reset()
		{
			AnimatorController.SetTrigger("Reset");
		}

		/// <summary>
		/// No trigger is fired here. Only the sign of ActivationSpeed changes: 1 while looked at,
		/// -1 after gaze leaves.
		/// </summary>
		public override void IsLookedChanged(bool lookedStatus)
		{
			// We need to take into account the case when the user looks away before all the animation
			// from CTR to A finishes
			if (lookedStatus)
			{
				AnimatorController.SetFloat("ActivationSpeed", 1f);
				return;
			}
			else
			{
				AnimatorController.SetFloat("ActivationSpeed", -1f);
				return;
			}
		}
	}
}
