/*
 * Declares callbacks for choosing a play mode by dungeon type and for playing or clearing a
 * dungeon by ID.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface SelectPlayOptionPageEvenetListener : PageEventListener
	{
		void OnSelecPlayMode	( DungeonType dungeon_type );
		void OnPlayDungeon		( int dungeon_id );
		void OnClearDungeon		( int dungeon_id );
	}
}
