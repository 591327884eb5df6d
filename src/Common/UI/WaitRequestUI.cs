/*
 * Shows a waiting overlay that is reference-counted across overlapping requests.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Common.UI
{
    public class WaitRequestUI : Utility.MonoObject
    {
        public static WaitRequestUI Instance = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        [SerializeField]
        private GameObject root_object_ = null;

        private int request_count_ = 0;

        public bool IsShow { get { return root_object_.activeSelf; } }

        /// <summary>
        /// Two Show(true) calls send "OPEN_SEQ" once and raise the count to 2. The first
        /// Show(false) drops the count to 1 and keeps the overlay. The second drops it to 0 and
        /// sends "CLOSE_SEQ". Further false calls stay at 0 but send "CLOSE_SEQ" again.
        /// </summary>
        public void Show(bool show)
        {
            if (show)
            {
                if (0 >= request_count_)
                {
                    fsm_.SendEvent("OPEN_SEQ");
                }

                ++request_count_;
            }
            else
            {
                request_count_ = Mathf.Max(0, request_count_ - 1);

                if (0 >= request_count_)
                {
                    fsm_.SendEvent("CLOSE_SEQ");
                }
            }
        }

        void Awake()
        {
            Instance = this;

            FsmGameObject open_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
            open_object.Value = root_object_;
        }
    }
}
