/*
 * Base for the own-ranking panel, which is filled through SetInfo with the player's info.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{

public abstract class Ranking_MyRankingUI : MonoObject
{
	public abstract void SetInfo(RankingInfo info);
}

}
}
