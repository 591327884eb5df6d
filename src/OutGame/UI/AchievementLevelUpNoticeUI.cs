/*
 * Shows a level-up notice. Awake puts the component in the static instance, gives the panel object
 * to the PlayMaker FSM as its root_object and starts the panel hidden. Show writes the level with
 * digit grouping and the localized suffix, then sends OPEN_START_SEQ so the FSM plays the opening.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class AchievementLevelUpNoticeUI : MonoObject
	{
		#region public static methods
		
		public static AchievementLevelUpNoticeUI instance;

		#endregion
		
		#region member fields
		
		[SerializeField] private PlayMakerFSM fsm_;
		[SerializeField] private GameObject obj_;
		[SerializeField] private UILabel level_label_;

		#endregion
		
		#region unity methods
		
		private void Awake()
		{
			instance = this;
			
			var root_object = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
			root_object.Value = this.obj_;
			
			this.obj_.SetActive(false);
		}
		
		#endregion
		
		#region public methods
		
		public void Show(int level)
		{
			this.level_label_.text = string.Format("{0:#,##0} {1}", level, StringTable.Get("KEY_ACHIEVEMENTLEVELUPNOTICE_1"));
			
            this.fsm_.SendEvent("OPEN_START_SEQ");
        }

        #endregion
    }
}
