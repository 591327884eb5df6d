using UnityEngine;
using Utility;

namespace Common.UI
{
    /// <summary>
    /// Pop-up notice for a completed quest, used by the lobby and the battle alike. Awake
    /// registers the instance, so Show is only usable after this component has awakened.
    /// </summary>
    public class CompleteQuestNoticeUI : MonoObject
    {
        public static CompleteQuestNoticeUI instance;

        [SerializeField] private PlayMakerFSM fsm_;
        [SerializeField] private GameObject obj_;
        [SerializeField] private UILabel name_label_;
        [SerializeField] private UILabel description_label_;

        private void Awake()
        {
            instance = this;

            var root_object = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
            root_object.Value = this.obj_;

            this.obj_.SetActive(false);
        }

        public void Show(QuestInfo info)
        {
            // name and description are already looked up in the string table.
            this.name_label_.text = info.questTableData.name;

            if (null != this.description_label_)
            {
                this.description_label_.text = info.questTableData.description;
            }

            this.fsm_.SendEvent("OPEN_START_SEQ");
        }
    }
}
