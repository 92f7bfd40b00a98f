/*
 * Tints the cube according to which avatar limb enters its trigger, and pulls the color back
 * toward blue on every frame.
 */
using ValriTo.BeldaRix.LittleBoots.Avateering.Collisions;
using UnityEngine;

namespace ValriTo.BeldaRix.LittleBoots.IRoom.VR
{
	/// <summary>
	/// Material color manager that changes to other colors when a player touches
	/// the cube and returns progressively to blue when there's no touching.
	/// </summary>
	public class BlueCubes : MonoBehaviour
	{
		/// <summary>
		/// Indexed by limb: left hand, right hand, left foot, right foot.
		/// </summary>
		private static readonly Color[] CubeColors = { Color.red, Color.green, Color.white, Color.black };

		private Renderer m_render;

		[Tooltip("Speed with which the cube returns to blue color")]
		public float ReturnToBlueSpeed = 10;

		private void Start()
		{
			m_render = GetComponent<Renderer>();
			m_render.material.color = Color.blue;
		}

		private void Update()
		{
			// Red and green fall and blue rises by ReturnToBlueSpeed × deltaTime, clamped to the
			// range 0 to 1. For example, at speed 10 and 60 fps each step is about 0.167, so a
			// full red returns to blue in 6 frames.
			m_render.material.color = new Color(Mathf.Max(0f, m_render.material.color.r - ReturnToBlueSpeed * Time.deltaTime),
				 Mathf.Max(0f, m_render.material.color.g - ReturnToBlueSpeed * Time.deltaTime),
				 Mathf.Min(1f, m_render.material.color.b + ReturnToBlueSpeed * Time.deltaTime));
		}

		/// <summary>
		/// Only the first matching check applies; any other collider leaves the color unchanged.
		/// </summary>
		private void OnTriggerEnter(Collider collider)
		{
			if (AvatarCollidersProps.IsAvatarLeftHandCollider(collider))
			{
				m_render.material.color = CubeColors[0];
			}
			else if (AvatarCollidersProps.IsAvatarRightHandCollider(collider))
			{
				m_render.material.color = CubeColors[1];
			}
			else if (AvatarCollidersProps.IsAvatarLeftFootCollider(collider))
			{
				m_render.material.color = CubeColors[2];
			}
			else if (AvatarCollidersProps.IsAvatarRightFootCollider(collider))
			{
				m_render.material.color = CubeColors[3];
			}
		}
	}
}
