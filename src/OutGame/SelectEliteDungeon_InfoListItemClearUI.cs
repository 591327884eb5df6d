/*
 * Shows one clear grade mark by activating either the on or the off object, never both.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class SelectEliteDungeon_InfoListItemClearUI : MonoObject
{
	[UnityEngine.SerializeField]
	private GameObject on_obj_;
	[UnityEngine.SerializeField]
	private GameObject off_obj_;
	
	public void SetClear(bool clear)
	{
		on_obj_.SetActive( clear );
		off_obj_.SetActive( !clear );
	}
}

}
}
