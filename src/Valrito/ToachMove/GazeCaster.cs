using ValriTo.BeldaRix.LittleBoots.VR.HeadsetManagement;
using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Casts the user's gaze from the headset every frame and tells the gaze elements when they start or
	/// stop being looked at. Trigger colliders are left out.
	/// </summary>
	public class GazeCaster : MonoBehaviour
	{
		private GazeInteractibleElement m_lookedElement;

		void Update()
		{
			HeadsetManager headset = FindObjectOfType<HeadsetManager>();
			GazeInteractibleElement lookedElement = null;
			RaycastHit hit;

			if (Physics.Raycast(headset.PositionInGame, headset.OrientationInGame * Vector3.forward, out hit))
				lookedElement = hit.collider.GetComponentInChildren<GazeInteractibleElement>();

			if (lookedElement != m_lookedElement)
			{
				if (m_lookedElement != null)
					m_lookedElement.IsLooked = false;
				if (lookedElement != null)
					lookedElement.IsLooked = true;
				m_lookedElement = lookedElement;
			}
		}
	}
}
