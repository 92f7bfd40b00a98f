using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Component that provides basic behaviour for animated buttons that trigger an event when the user
	/// looks at them long enough or pushes Fire1 key while they are being looked at.
	/// </summary>
	/// <seealso cref="Valrito.ToachMove.GazeInteractibleElement" />
	[RequireComponent(typeof(GazeAnimation))]
	public class GazeInterAnimatedElement : GazeInteractibleElement
	{
		/// <summary>
		/// Reference to the animation that corresponds to each of the 4 animation levels (normal, being looked at, being activated,
		/// 'dead time' being still in activated animation when the user looks away). This field is initialized using a GazeAnimation 
		/// component that should be attached to the same object as this component, and has specific fields describing the 4 animations
		/// needed.
		/// </summary>
		protected GazeAnimation m_gazeAnimation;

		/// <summary>
		/// Fetched in Awake so it is ready when Start calls Reset.
		/// </summary>
		protected virtual void Awake()
		{
			m_gazeAnimation = GetComponent<GazeAnimation>();
		}

		protected override void Start()
		{
			base.Start();
		}

		/// <summary>
		/// Performed on each frame when the object is in a dead times, which occurs after the look-based activation of an element
		/// but not a look-away one.
		/// </summary>
		protected override void DeadTimeUpdate()
		{
			// The animation hooks run before the base logic, so they see the timer before a state
			// change in the same frame resets it.
			m_gazeAnimation.DeadTimeUpdate(m_timeSinceLastStatusChange / DeadTime);

			base.DeadTimeUpdate();
		}

		/// <summary>
		/// Performed on each frame when the user is looking at the element and it is not activated yet.
		/// </summary>
		protected override void LookedUpdate()
		{
			// Example: 0.35 s into a 0.7 s InteractionTime passes 0.5.
			m_gazeAnimation.LookedUpdate(m_timeSinceLastStatusChange / InteractionTime);

			base.LookedUpdate();
		}

		/// <summary>
		/// Performed on each frame when the user is not looking at the element and it is not activated yet
		/// (idle state).
		/// </summary>
		protected override void NonLookedUpdate()
		{
			// The idle shrink uses DeactivationTime as its length, 0.1 s by default. The factor
			// exceeds 1 after that.
			m_gazeAnimation.NonLookedUpdate(m_timeSinceLastStatusChange / DeactivationTime);

			base.NonLookedUpdate();
		}

		/// <summary>
		/// Performed on each frame when the element has been activated.
		/// </summary>
		protected override void ActivatedUpdate()
		{
			m_gazeAnimation.ActivatedUpdate(m_timeSinceLastStatusChange / DeactivationTime);

			base.ActivatedUpdate();
		}

		/// <summary>
		/// Called at the moment when the element activates.
		/// </summary>
		protected override void Activate(bool fromOutside = false)
		{
			// The animation switches before the base invokes OnActivation, so listeners already
			// see the activated look.
			m_gazeAnimation.Activate();

			base.Activate(fromOutside);
		}

		/// <summary>
		/// Called at the moment when the element deactivates (after the activated state).
		/// </summary>
		protected override void Deactivate(bool fromOutside = false)
		{
			m_gazeAnimation.Deactivate();

			base.Deactivate(fromOutside);
		}

		/// <summary>
		/// Called to set the object to initial status on scene initialization.
		/// </summary>
		protected override void Reset()
		{
			m_gazeAnimation.Reset();

			base.Reset();
		}

		/// <summary>
		/// Called every time the user either starts looking at the object or stops doing so.
		/// </summary>
		/// <param name="newLookedStatus">True if the object is now being looked at; false otherwise.</param>
		protected override void SetIsLooked(bool newLookedStatus)
		{
			// The animation is notified on every call, even when the base ignores an unchanged
			// value.
			m_gazeAnimation.IsLookedChanged(newLookedStatus);

			base.SetIsLooked(newLookedStatus);
		}
	}
}
