using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Component that provides common behaviour to all elements that react to the user gazing at them.
	/// 
	/// Whether the user is looking at an element or not is set from outside through the IsLooked property,
	/// so the class knows which element the user is looking at at each moment.
	/// </summary>
	[RequireComponent(typeof(Collider))]
	public abstract class GazeInteractibleElement : MonoBehaviour
	{
		/// <summary>
		/// True if this element is being looked at; false otherwise.
		/// </summary>
		protected bool m_isLooked = false;

		/// <summary>
		/// True if this element has been activated.
		/// </summary>
		protected bool m_isActive = false;

		/// <summary>
		/// True if this element is in a dead time, which occurs immediately after the element has been activated and deactivated.
		/// During this time, the element doesn't react to gaze.
		/// </summary>
		protected bool m_isDeadTime = false;

		/// <summary>
		/// Holds the amount of time since the last status change.
		/// </summary>
		protected float m_timeSinceLastStatusChange = 0f;

		[Tooltip("Time necessary for a gaze to be detected as a click on this element")]
		public float InteractionTime = 0.7f;

		[Tooltip("Time necessary for the element to return to initial stage after it has been activated")]
		public float DeactivationTime = 0.1f;

		[Tooltip("Time necessary for the element to start accepting input again after it has performed a status change")]
		public float DeadTime = 0.5f;

		[Tooltip("Elements to notify when this object gets activated because the user looked at it enough time")]
		public InteractibleActivatedEvent OnActivation;

		[Tooltip("If true, only gaze is considered. Otherwise, look+Input.Fire1 can trigger the object")]
		public bool PureGaze = true;

		public bool IsActive
		{
			get
			{
				return m_isActive;
			}
		}

		/// <summary>
		/// Set-only. The gaze caster must set it whenever the looked-at element changes.
		/// </summary>
		public virtual bool IsLooked
		{
			set
			{
				SetIsLooked(value);
			}
		}

		protected virtual void Start()
		{
			Reset();
		}

		protected virtual void Update()
		{
			// Every transition resets this timer, so each threshold measures time within the
			// current state only.
			m_timeSinceLastStatusChange += Time.deltaTime;

			// Priority order: dead time, then activated, then looked, then idle.
			if (m_isDeadTime)
			{
				DeadTimeUpdate();
			}
			else if (m_isActive)
			{
				ActivatedUpdate();
			}
			else if (m_isLooked)
			{
				LookedUpdate();
			}
			else
			{
				NonLookedUpdate();
			}
		}

		/// <summary>
		/// Performed on each frame when the object is in a dead times, which occurs after the look-based activation of an element
		/// but not a look-away one.
		/// </summary>
		protected virtual void DeadTimeUpdate()
		{
			// After DeadTime the element is back to looked or idle with the timer at zero, so a
			// continued look needs a full InteractionTime again.
			if (m_timeSinceLastStatusChange >= DeadTime)
			{
				m_isDeadTime = false;
				m_timeSinceLastStatusChange = 0f;
			}
		}

		/// <summary>
		/// Performed on each frame when the user is looking at the element and it is not activated yet.
		/// </summary>
		protected virtual void LookedUpdate()
		{
			// Defaults: gaze activates after 0.7 s. Fire1 counts only when PureGaze is false.
			if (m_timeSinceLastStatusChange >= InteractionTime || IsFiringInput(true))
			{
				Activate();
			}
		}

		/// <summary>
		/// Performed on each frame when the user is not looking at the element and it is not activated yet
		/// (idle state).
		/// </summary>
		protected virtual void NonLookedUpdate()
		{
			if (IsFiringInput(false))
			{
				Activate();
			}
		}

		/// <summary>
		/// Performed on each frame when the element has been activated.
		/// </summary>
		protected virtual void ActivatedUpdate()
		{
			// Defaults: 0.7 s look, then 0.1 s activated, then 0.5 s dead time.
			if (m_timeSinceLastStatusChange >= DeactivationTime)
			{
				Deactivate();
				m_isDeadTime = true;
			}
		}

		/// <summary>
		/// Called at the moment when the element activates.
		/// </summary>
		protected virtual void Activate(bool fromOutside = false)
		{
			m_isActive = true;

			// Listeners run while m_isActive is already true, but before the timer resets.
			OnActivation.Invoke(this);

			m_timeSinceLastStatusChange = 0f;
		}

		/// <summary>
		/// Called at the moment when the element deactivates (after the activated state).
		/// </summary>
		protected virtual void Deactivate(bool fromOutside = false)
		{
			m_isActive = false;
			
			m_timeSinceLastStatusChange = 0f;
		}

		/// <summary>
		/// Called to set the object to initial status on scene initialization.
		/// </summary>
		protected virtual void Reset()
		{
			// m_isLooked is kept, so an element still being looked at starts filling again from
			// zero.
			m_isActive = false;
			m_isDeadTime = false;
			m_timeSinceLastStatusChange = 0f;
		}

		/// <summary>
		/// Determines if the avatar just fired activation of the item with the input
		/// </summary>
		protected virtual bool IsFiringInput(bool isLooked)
		{
			// GetButtonDown is true only in the frame the button goes down.
			return !PureGaze && isLooked && Input.GetButtonDown("Fire1");
		}

		/// <summary>
		/// Called every time the user either starts looking at the object or stops doing so.
		/// </summary>
		/// <param name="newLookedStatus">True if the object is now being looked at; false otherwise.</param>
		protected virtual void SetIsLooked(bool newLookedStatus)
		{
			// While active or in dead time, gaze changes only update the flag and restart the
			// timer. That also restarts the DeactivationTime countdown. Looking away ends dead
			// time at once.
			if (m_isActive || m_isDeadTime)
			{
				m_isLooked = newLookedStatus;
				m_timeSinceLastStatusChange = 0f;

				if (!newLookedStatus)
				{
					m_isDeadTime = false;
				}
			}
			else if (m_isLooked != newLookedStatus)
			{
				m_timeSinceLastStatusChange = 0f;

				if (!newLookedStatus)
				{
					// Looking away before activation calls Deactivate, so subclasses restore their
					// idle state.
					Deactivate();
					m_isDeadTime = false;
				}

				m_isLooked = newLookedStatus;
			}
		}

		/// <summary>
		/// Activation from code still invokes OnActivation.
		/// </summary>
		public void ActivateElement()
		{
			Activate(true);
		}

		public void DeactivateElement()
		{
			Deactivate(true);
		}
	}
}
