/*
 * Declares a single OnEnterPool hook for pooled objects.
 */
namespace Pathfinding.Util {
	public interface IAstarPooledObject {
		void OnEnterPool ();
	}
}
