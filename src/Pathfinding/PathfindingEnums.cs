/*
 * Declares the pathfinding callback delegate types, together with enums for collider shape, ray
 * direction, debug display, update threading, heuristics, neighbour count, logging and path state.
 */
namespace Pathfinding {
	public delegate void OnGraphDelegate (NavGraph graph);
	public delegate void OnPathDelegate (Path p);
	public delegate void OnScanDelegate (AstarPath script);
	public delegate void OnScanStatus (Progress progress);

	public enum ColliderType {
		Sphere,
		Capsule,
		Ray
	}

	public enum RayDirection {
		Up,
		Down,
		Both
	}

	public enum GraphDebugMode {
		Areas,
		G,
		H,
		F,
		Penalty,
		Connections,
		Tags
	}

	/// <summary>
	/// These values are bit flags except UnityThread, which is 0, meaning no flag is set;
	/// SeparateAndUnityInit is 1|2 = 3.
	/// </summary>
	public enum GraphUpdateThreading {
		UnityThread = 0,
		SeparateThread = 1 << 0,
		UnityInit = 1 << 1,
		UnityPost = 1 << 2,
		SeparateAndUnityInit = SeparateThread | UnityInit
	}

	public enum Heuristic {
		Manhattan,
		DiagonalManhattan,
		Euclidean,
		None
	}

	public enum HeuristicOptimizationMode {
		None,
		Random,
		RandomSpreadOut,
		Custom
	}

	/// <summary>
	/// Six is 2 because it is declared after Eight.
	/// </summary>
	public enum NumNeighbours {
		Four,
		Eight,
		Six
	}

	/// <summary>
	/// Explicit values pin the numbers, so reordering the members does not change them; for
	/// example, Partial stays 3.
	/// </summary>
	public enum PathCompleteState {
		NotCalculated = 0,
		Error = 1,
		Complete = 2,
		Partial = 3
	}

	public enum PathLog {
		None,
		Normal,
		Heavy,
		InGame,
		OnlyErrors
	}

	/// <summary>
	/// The states are numbered 0 to 4 in declaration order, from Created to Returned.
	/// </summary>
	public enum PathState {
		Created = 0,
		PathQueue = 1,
		Processing = 2,
		ReturnQueue = 3,
		Returned = 4
	}
}
