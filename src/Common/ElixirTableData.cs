/*
 * Static elixir definition: ID, max level, name, and icon path with its Texture.
 */
using UnityEngine;

namespace Common
{
	public interface ElixirTableData {
		int id {get;}

		int maxLevel {get;}

		string name {get;}
		string iconPath {get;}

		Texture iconTexture {get;}
	}
}
