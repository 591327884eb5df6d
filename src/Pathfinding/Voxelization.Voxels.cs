namespace Pathfinding {
	namespace Voxels {
		/** World mesh representation for voxelization.
		 * Plain mesh with vertices and triangles, each triangle also contains an area mask */
		public struct VoxelMesh {
			public Int3[] verts;
			public int[] tris;
			/// <summary>
			/// There is one area value per triangle, so areas.Length equals tris.Length / 3.
			/// </summary>
			public int[] areas;
		}

		/** Represents a contour of a voxel area.
		 * \see Pathfinding.Voxels.VoxelMesh
		 */
		public struct VoxelContour {
			public int nverts;
			public int[] verts;
			public int[] rverts;
			public int reg;
			public int area;
		}
	}
}
