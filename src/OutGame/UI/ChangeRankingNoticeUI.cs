/*
 * Shows a ranking change notice through a PlayMaker FSM. Awake binds the FSM's root_object, hides
 * the panel and sets the static instance. Show writes the ranking type, the new rank and, when the
 * rank moved, how far it moved. Hide only raises onHide once and clears it, so any closing is left
 * to the FSM or the caller.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class ChangeRankingNoticeUI : MonoObject
	{
		#region nested types

		public delegate void OnHide();
		
		#endregion
		
		#region public static methods
		
		public static ChangeRankingNoticeUI instance;
		
		#endregion
		
		#region member fields
		
		[SerializeField] private PlayMakerFSM fsm_;
		[SerializeField] private GameObject obj_;

		[SerializeField] private UILabel ranking_type_label_;
		[SerializeField] private UILabel ranking_label_;
		[SerializeField] private UILabel variance_label_;

		[SerializeField] public Color more_color_ = Color.green;
		[SerializeField] public Color less_color_ = Color.red;

		#endregion

		#region events
		
		public event OnHide onHide;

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
		
		public void Show(RankingInfo info)
		{
			this.ranking_type_label_.text = StringTable.Get(string.Format("KEY_CHANGERANKINGNOTICE_{0}", info.rankingType.ToString().ToUpper()));
			this.ranking_label_.text = string.Format("{0:#,##0}", info.ranking);
			this.variance_label_.gameObject.SetActive(false);

			// A smaller number counts as a rise. A move from 10 to 7 shows 3 in more_color_, and a
			// move from 7 to 10 shows 3 in less_color_. An unchanged rank keeps the variance label
			// hidden.
			if (info.prevRanking != info.ranking) {
				this.variance_label_.gameObject.SetActive(true);
				this.variance_label_.text = string.Format("{0:#,##0}", Mathf.Abs(info.ranking - info.prevRanking));
				this.variance_label_.color = info.ranking >= info.prevRanking ? this.less_color_ : this.more_color_;
			}
			
            this.fsm_.SendEvent("OPEN_START_SEQ");
        }

        public void Hide()
        {
			if (this.onHide != null) {
				this.onHide();
				this.onHide = null;
			}
        }

        #endregion
    }

}
