/*
 * Declares two flood-fill hooks for work items: one queues a fill, and one ensures the fill is
 * valid.
 */
namespace Pathfinding {
	public interface IWorkItemContext {
		void QueueFloodFill ();
		void EnsureValidFloodFill ();
	}
}
