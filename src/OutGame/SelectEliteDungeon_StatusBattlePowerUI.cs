/*
 * Shows the recommended and the player's battle power with thousands separators. The player's
 * value is green when it is at least the recommendation and red when below; 4999 against 5000 is
 * red.
 */
using UnityEngine;
using Utility;

namespace OutGame
{
namespace UI
{

public class SelectEliteDungeon_StatusBattlePowerUI : MonoObject
{
	[UnityEngine.SerializeField]
	private UILabel recommend_battle_power_label_;
	[UnityEngine.SerializeField]
	private UILabel my_battle_power_label_;
	
	public void SetBattlePower(double recommend_battle_power, double my_battle_power)
	{
		recommend_battle_power_label_.text = string.Format( "{0:#,##0}", recommend_battle_power );
		
		my_battle_power_label_.text = string.Format( "{0:#,##0}", my_battle_power );
		my_battle_power_label_.color = ( my_battle_power >= recommend_battle_power ) ? Color.green : Color.red;
	}
}

}
}
