/*
 * Base for ranking rows: Init fills a row from an entry, and UnInit releases it.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public abstract class Ranking_ListItemUI : MonoObject
{
	public abstract void Init(Ranking ranking);
	public abstract void UnInit();
}

}
}
