/*
 * Adds material swaps on top of the base scaling. Each override runs the base first and then sets
 * a material on every renderer in RenderersAffected: ActivatedMaterial on activation, IdleMaterial
 * on deactivation and reset, and LookedMaterial or IdleMaterial on look changes.
 */
using UnityEngine;

namespace Valrito.ToachMove
{
	/// <summary>
	/// Animation for the ElementGaze component that scales the object along with also changing the materials of
	/// its renderers.
	/// </summary>
	/// <seealso cref="Valrito.ToachMove.GazeGrowingAnimation" />
	internal class GazeGrowMaterialAnimation : GazeGrowingAnimation
	{
		[Tooltip("Material of the element while it's in idle stage")]
		public Material IdleMaterial;

		[Tooltip("Material of the element while it's in looked stage")]
		public Material LookedMaterial;

		[Tooltip("Material of the element while it's in activated stage")]
		public Material ActivatedMaterial;

		[Tooltip("Reference of the renderers whose material has to be changed")]
		public Renderer[] RenderersAffected;

		public override void Activate()
		{
			base.Activate();

			foreach (Renderer renderer in RenderersAffected)
			{
				renderer.material = ActivatedMaterial;
			}
		}

		public override void Deactivate()
		{
			base.Deactivate();

			foreach (Renderer renderer in RenderersAffected)
			{
				renderer.material = IdleMaterial;
			}
		}

		public override void Reset()
		{
			base.Reset();

			foreach (Renderer renderer in RenderersAffected)
			{
				renderer.material = IdleMaterial;
			}
		}

		public override void IsLookedChanged(bool lookedStatus)
		{
			base.IsLookedChanged(lookedStatus);
			
			foreach (Renderer renderer in RenderersAffected)
			{
				// While the base marks the object active, look changes keep ActivatedMaterial;
				// Deactivate restores IdleMaterial later.
				if (!m_isObjActive)
				{
					renderer.material = lookedStatus ? LookedMaterial : IdleMaterial;
				}
			}
		}
	}
}
