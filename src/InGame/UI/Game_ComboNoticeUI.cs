/*
 * Shows combo notices while subscribed to the combo system's events. Each combo notification
 * writes the count into the label and sends an event to a PlayMaker state machine, and a combo
 * reset hides the sequence object. Init and UnInit must be paired so the handlers are not added
 * twice.
 */
using UnityEngine;

namespace InGame.UI
{
    public class Game_ComboNoticeUI : Utility.MonoObject
    {
        [SerializeField]
        private PlayMakerFSM fsm_;

        [SerializeField]
        private GameObject seq_obj_;

        [SerializeField]
        private UILabel combo_count_label_;

        /// <summary>
        /// 初期化を行う
        /// </summary>
        public void Init()
        {
            ComboSystem.instance.onNotifyCombo += OnNotifyCombo;
            ComboSystem.instance.onResetCombo += OnResetCombo;

            seq_obj_.SetActive(false);
        }

        /// <summary>
        /// 終了化を行う
        /// </summary>
        public void UnInit()
        {
            ComboSystem.instance.onNotifyCombo -= OnNotifyCombo;
            ComboSystem.instance.onResetCombo -= OnResetCombo;

            seq_obj_.SetActive(false);
        }

        public void MoveFrame()
        {

        }

        /// <summary>
        /// 再描画する
        /// </summary>
        public void Refresh()
        {
        }

        public void OnNotifyCombo(int count)
        {
            // For a count of 3 the label reads "Combo 3"; nothing in this class activates
            // seq_obj_, so showing it is left to the state machine.
            combo_count_label_.text = string.Format("Combo {0}", count);

            fsm_.SendEvent("NOTIFY_COMBO");
        }

        public void OnResetCombo()
        {
            seq_obj_.SetActive(false);
        }
    }
}
