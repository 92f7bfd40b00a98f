using ValriTo.BeldaRix.LittleBoots.Avateering.Collisions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ValriTo.BeldaRix.LittleBoots.IRoom.VR
{
	/// <summary>
	/// Simple behaviour that loads a new level when an avatar collider enters the cube trigger collider.
	/// 
	/// It implements a timeout of 1 second before being able to load the scene in order to avoid spurious collision
	/// firings when the scene starts (the player avatar is raised, collisions are automatically activated and it may
	/// actually touch the cube at location because of the difference in height w.r.t. the real player).
	/// </summary>
	public class ChangeSceneCubes : MonoBehaviour
	{
		float m_initTime;

		[Tooltip("Scene to load when the cube is touched by the player")]
		public string SceneToLoadName;

		void Start()
		{
			// The guard below counts from this component's Start, not from the scene load itself.
			m_initTime = Time.timeSinceLevelLoad;
		}

		void OnTriggerEnter(Collider collider)
		{
			// Touches within the first second are ignored, and only avatar colliders can load the
			// scene.
			if ((Time.timeSinceLevelLoad - m_initTime) > 1f && AvatarCollidersProps.IsAvatarCollider(collider))
			{
				SceneManager.LoadScene(SceneToLoadName);
			}
		}
	}
}
