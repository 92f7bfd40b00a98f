using UnityEngine;

namespace Valrito.ToachMove
{

	/// <summary>
	/// Scales the element between its authored scale and GrowingFactor times that scale, driven by
	/// the state time factor.
	/// </summary>
	internal class GazeGrowingAnimation : GazeAnimation
	{
		/// <summary>
		/// Original scale of the object
		/// </summary>
		protected Vector3 m_initialScale;

		/// <summary>
		/// Final scale of the object when the user looks at it enough time to be considered activated
		/// </summary>
		protected Vector3 m_finalScale;

		/// <summary>
		/// Last scale that the element had while it was being looked at but it was not activated,
		/// so as to determine the velocity of decreasing it to the original scale when the user
		/// looks away.
		/// </summary>
		protected Vector3 m_lastLookedScale;

		/// <summary>
		/// True if this object is active.
		/// </summary>
		protected bool m_isObjActive = false;

		[Tooltip("Defines how much this element should grow at its maximum during the activation animation, wrt the initial dimension")]
		public float GrowingFactor = 1.33f;

		void Awake()
		{
			m_initialScale = transform.localScale;
			// Computed once in Awake, so later changes to GrowingFactor have no effect. Example:
			// an authored scale of 1 with 1.33 grows to 1.33.
			m_finalScale = m_initialScale * GrowingFactor;
			m_lastLookedScale = m_initialScale;
		}

		public override void DeadTimeUpdate(float stateTimeFactor)
		{
			// Snaps to the authored scale, so the next shrink also starts from there.
			transform.localScale = m_lastLookedScale = m_initialScale;
		}

		public override void LookedUpdate(float stateTimeFactor)
		{
			// Vector3.Lerp clamps the factor to 0..1, so growth stops at m_finalScale. Example:
			// 0.35 s of a 0.7 s InteractionTime gives 1.165.
			transform.localScale = m_lastLookedScale = Vector3.Lerp(m_initialScale, m_finalScale, stateTimeFactor);
		}

		public override void NonLookedUpdate(float stateTimeFactor)
		{
			// Shrinks from the size reached when looking stopped and always takes the full factor
			// span, however far it had grown.
			transform.localScale = Vector3.Lerp(m_lastLookedScale, m_initialScale, stateTimeFactor);
		}

		public override void ActivatedUpdate(float stateTimeFactor)
		{
			// This animation doesn't need any per-frame update
		}

		public override void Activate()
		{
			m_isObjActive = true;

			// Jumps to full size even when input activates the element before growth finishes.
			transform.localScale = m_lastLookedScale = m_finalScale;
		}

		public override void Deactivate()
		{
			m_isObjActive = false;

			transform.localScale = m_lastLookedScale = m_initialScale;
		}

		public override void Reset()
		{
			m_isObjActive = false;

			transform.localScale = m_lastLookedScale = m_initialScale;
		}

		public override void IsLookedChanged(bool lookedStatus)
		{
			// This animation doesn't do anything with this change, since Looked/NonLooked animations change the scale
			// with parameters that account for this change of status properly
		}
	}
}
