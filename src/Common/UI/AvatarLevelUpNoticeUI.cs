using UnityEngine;
using Utility;

namespace Common.UI
{
    /// <summary>
    /// Pop-up notice for an avatar level-up, used by the lobby and the battle alike. Awake
    /// registers the instance, so Show is only usable after this component has awakened.
    /// </summary>
    public class AvatarLevelUpNoticeUI : MonoObject
    {
        public static AvatarLevelUpNoticeUI instance;

        [SerializeField] private PlayMakerFSM fsm_;
        [SerializeField] private GameObject obj_;
        [SerializeField] private UILabel level_label_;

        private void Awake()
        {
            // The last instance to run Awake is the one kept; its root is handed to the FSM and
            // hidden until Show opens it.
            instance = this;

            var root_object = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
            root_object.Value = this.obj_;

            this.obj_.SetActive(false);
        }

        public void Show(int level)
        {
            // Thousands separators, e.g. level 1234 shows as "Lv.1,234".
            this.level_label_.text = string.Format("Lv.{0:#,##0}", level);

            this.fsm_.SendEvent("OPEN_START_SEQ");
        }
    }
}
