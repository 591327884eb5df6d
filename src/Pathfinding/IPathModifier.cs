namespace Pathfinding {
	using Pathfinding;
	using UnityEngine;
	using Pathfinding.Util;

	/** Interface for path modifiers.
	 * \see Pathfinding.Path.modifiers
	 */
	public interface IPathModifier {
		void Apply (Path p);

		/// <summary>
		/// PreProcess runs before the path is calculated, and Apply runs after.
		/// </summary>
		void PreProcess (Path p);
		int Order { get; }
	}
}
