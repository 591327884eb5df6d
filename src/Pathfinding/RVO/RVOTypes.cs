/*
 * Defines the XZ or XY movement plane choice and a 2D line stored as a point plus a direction.
 */
using UnityEngine;

namespace Pathfinding.RVO {
	public enum MovementPlane {
		XZ,
		XY
	}

	public struct Line {
		public Vector2 point;
		public Vector2 dir;
	}
}
