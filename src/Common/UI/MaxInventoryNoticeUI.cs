using UnityEngine;
using Utility;

namespace Common.UI
{
    /// <summary>
    /// Pop-up notice that the inventory is full and an item was not gained. The message is fixed
    /// in the notice; a Notify while it is open plays the sequence again.
    /// </summary>
    public class MaxInventoryNoticeUI : MonoObject
    {
        public static MaxInventoryNoticeUI instance;

        [SerializeField] private PlayMakerFSM fsm_;
        [SerializeField] private GameObject obj_;

        private void Awake()
        {
            instance = this;

            var root_object = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
            root_object.Value = this.obj_;

            this.obj_.SetActive(false);
        }

        public void Notify()
        {
            this.fsm_.SendEvent("OPEN_START_SEQ");
        }
    }
}
