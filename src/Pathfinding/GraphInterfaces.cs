using UnityEngine;
using Pathfinding.Util;
using System.Collections.Generic;

namespace Pathfinding {
	/// <summary>
	/// Linecast returns true when the line is obstructed. Each overload adds a hint node, then hit
	/// info, then a trace list.
	/// </summary>
	public interface IRaycastableGraph {
		bool Linecast (Vector3 start, Vector3 end);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}

	public interface INavmesh {
		/// <summary>
		/// This calls del once for each node of the navmesh.
		/// </summary>
		void GetNodes(System.Action<GraphNode> del);
	}

	public interface ITransformedGraph {
		/** Returns a GraphTransform which translates from graph space to world space.
		 *
		 * The matrix typically contains the necessary tilting and offsets for this graph.
		 */
		GraphTransform transform { get; }
	}
}
