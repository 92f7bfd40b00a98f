using UnityEngine;

namespace ValriTo.BeldaRix.LittleBoots.IRoom.VR
{
	/// <summary>
	/// Arrow that grows repeatedly along its vertical axis, restarting from zero once it reaches its original size.
	/// </summary>
	public class GirelloArrow : MonoBehaviour
	{
		private float m_initialScale;

		public float ScaleSpeed = 1f;

		private void Start()
		{
			// The authored Y scale becomes the cap, and the arrow starts at zero height.
			m_initialScale = transform.localScale.y;
			transform.localScale = new Vector3(transform.localScale.x, 0f, transform.localScale.z);
		}

		private void Update()
		{
			float newScale = transform.localScale.y + ScaleSpeed * Time.deltaTime;

			// It wraps to zero instead of clamping. Example: an initial Y of 2 with ScaleSpeed 1
			// gives a two-second loop.
			if (newScale > m_initialScale)
			{
				newScale = 0f;
			}

			transform.localScale = new Vector3(transform.localScale.x, newScale, transform.localScale.z);
		}
	}
}
