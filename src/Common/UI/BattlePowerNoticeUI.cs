using UnityEngine;
using Utility;

namespace Common.UI
{
    /// <summary>
    /// Pop-up notice for a change of the avatar's battle power: the new value and the difference,
    /// coloured by direction. Hide, called when the FSM's sequence ends, reports the close once.
    /// </summary>
    public class BattlePowerNoticeUI : MonoObject
    {
        public delegate void OnHide();

        public static BattlePowerNoticeUI instance;

        [SerializeField] private PlayMakerFSM fsm_;
        [SerializeField] private GameObject obj_;

        [SerializeField] private UILabel battle_power_label_;
        [SerializeField] private UILabel variance_label_;

        [SerializeField] public Color more_color_ = Color.green;
        [SerializeField] public Color less_color_ = Color.red;

        public event OnHide onHide;

        private void Awake()
        {
            instance = this;

            var root_object = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
            root_object.Value = this.obj_;

            this.obj_.SetActive(false);
        }

        public void Show(double prev_battle_power, double curr_battle_power)
        {
            this.battle_power_label_.text = string.Format("{0:#,##0}", curr_battle_power);
            this.variance_label_.gameObject.SetActive(false);

            // A rise from 1,000 to 1,250 shows "250" in more_color_, a fall shows it in
            // less_color_. With no change the label stays hidden.
            if (prev_battle_power != curr_battle_power)
            {
                this.variance_label_.gameObject.SetActive(true);
                this.variance_label_.text = string.Format("{0:#,##0}", System.Math.Abs(curr_battle_power - prev_battle_power));
                this.variance_label_.color = curr_battle_power > prev_battle_power ? this.more_color_ : this.less_color_;
            }

            this.fsm_.SendEvent("OPEN_START_SEQ");
        }

        public void Hide()
        {
            // The listener runs once and is cleared, so each notice needs a new subscription.
            if (this.onHide != null)
            {
                this.onHide();
                this.onHide = null;
            }
        }
    }
}
