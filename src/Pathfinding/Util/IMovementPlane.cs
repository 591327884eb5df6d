using UnityEngine;

namespace Pathfinding.Util {
	/** Simplifies working with different movement planes */
	public interface IMovementPlane {
		Vector2 ToPlane (Vector3 p);
		/// <summary>
		/// elevation receives the coordinate that the 2D projection drops, and ToWorld restores it
		/// from the elevation argument.
		/// </summary>
		Vector2 ToPlane (Vector3 p, out float elevation);
		Vector3 ToWorld (Vector2 p, float elevation = 0);
	}
}
