// Stands in for the A* Pathfinding Project's AstarPath component: the active pathfinding instance and
// its graphs. Its one graph unless code sets others is a PlaneGraph, a flat walkable plane.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	/// <summary>The instance that woke last, until it is destroyed.</summary>
	public static AstarPath active;

	public NavGraph[] graphs = { new PlaneGraph() };

	private void Awake()
	{
		active = this;
	}

	private void OnDestroy()
	{
		if (ReferenceEquals(active, this))
		{
			active = null;
		}
	}
}
