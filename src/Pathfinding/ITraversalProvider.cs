namespace Pathfinding {
	/** Interface for providing more fine grained control of which nodes to traverse when using a Seeker.
	 * May also be used to override the cost of traversing nodes.
	 */
	public interface ITraversalProvider {
		/** Returns if the specified node has been disallowed for traversal.
		 */
		bool CanTraverse (Path path, GraphNode node);

		/** Returns the cost of traversing the specified node.
		 * This is used as an extra modifier to the traversal costs.
		 */
		uint GetTraversalCost (Path path, GraphNode node);
	}
}
