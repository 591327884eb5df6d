// Stands in for the A* Pathfinding Project's graph and path types (namespace Pathfinding) that the
// project's own Pathfinding files and actors use. PlaneGraph (stand-in only) is a flat walkable plane:
// the nearest point of it to any position is that position at the plane's height.
using UnityEngine;

namespace Pathfinding
{
	/// <summary>Integer world position (millimetre units), as graph meshes store vertices.</summary>
	public struct Int3
	{
		public int x;
		public int y;
		public int z;
	}

	public abstract class GraphNode
	{
	}

	public class TriangleMeshNode : GraphNode
	{
		private readonly PlaneGraph graph_;

		public TriangleMeshNode(PlaneGraph graph)
		{
			graph_ = graph;
		}

		public Vector3 ClosestPointOnNode(Vector3 p)
		{
			return graph_.ClosestPoint(p);
		}
	}

	/// <summary>The answer of NavGraph.GetNearest.</summary>
	public struct NNInfoInternal
	{
		public GraphNode node;

		public NNInfoInternal(GraphNode node)
		{
			this.node = node;
		}
	}

	public abstract class NavGraph
	{
		/// <summary>The node nearest to position.</summary>
		public abstract NNInfoInternal GetNearest(Vector3 position);
	}

	/// <summary>
	/// Stand-in only: a flat walkable plane at height y, covering the whole world or, when size is
	/// set, the rectangle of that size centred on center.
	/// </summary>
	public class PlaneGraph : NavGraph
	{
		public float y;
		public Vector2 center;
		public Vector2 size;

		private TriangleMeshNode node_;

		public override NNInfoInternal GetNearest(Vector3 position)
		{
			if (null == node_)
			{
				node_ = new TriangleMeshNode(this);
			}
			return new NNInfoInternal(node_);
		}

		public Vector3 ClosestPoint(Vector3 p)
		{
			if (0.0f < size.x && 0.0f < size.y)
			{
				p.x = Mathf.Clamp(p.x, center.x - size.x * 0.5f, center.x + size.x * 0.5f);
				p.z = Mathf.Clamp(p.z, center.y - size.y * 0.5f, center.y + size.y * 0.5f);
			}
			p.y = y;
			return p;
		}
	}

	/// <summary>A path request.</summary>
	public abstract class Path
	{
	}

	/// <summary>How far a graph scan has come.</summary>
	public struct Progress
	{
	}

	/// <summary>Maps graph space to world space.</summary>
	public class GraphTransform
	{
	}

	/// <summary>What a graph linecast hit.</summary>
	public struct GraphHitInfo
	{
	}
}
