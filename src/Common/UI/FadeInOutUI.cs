/*
 * Runs a screen fade through a PlayMaker state machine. Each play method stores a one-shot
 * callback, writes the duration into an FSM float variable if one exists, and sends an event to
 * the FSM. The private finish handlers, which have no caller in this class, set the fade state and
 * run the stored callback once. Awake must run before any fade, because it publishes Instance and
 * gives the FSM its target object.
 */
using System;
using UnityEngine;
using Utility;

namespace Common.UI
{
    public class FadeInOutUI : MonoObject
    {
        /// <summary>
        /// Set in Awake, so each awakening instance overwrites it and the last one wins.
        /// </summary>
        public static FadeInOutUI Instance;

        [SerializeField] private PlayMakerFSM fsm_;
        [SerializeField] private GameObject obj_;

        private Action fade_out_call_back_;
        private Action fade_in_call_back_;

        /// <summary>
        /// Starts true, so isFadeIn reads true before any fade finishes; only the two finish
        /// handlers change it.
        /// </summary>
        private bool fade_in_ = true;

        public bool isFadeIn { get { return fade_in_; } }
        public bool isFadeOut { get { return !fade_in_; } }

        public void PlayFadeOut(float time, Action call_back)
        {
            // A second call before the fade-out finishes replaces this callback, so the earlier
            // one never runs.
            fade_out_call_back_ = call_back;

            var time_obj = fsm_.FsmVariables.FindFsmFloat("fade_out_time");

            // If the FSM has no "fade_out_time" float, the time argument is ignored and the FSM
            // keeps its own duration.
            if (time_obj != null) { time_obj.Value = time; }

            fsm_.SendEvent("OPEN_SEQ");
        }

        public void PlayFadeIn(float time, Action call_back)
        {
            fade_in_call_back_ = call_back;

            var time_obj = fsm_.FsmVariables.FindFsmFloat("fade_in_time");

            if (time_obj != null) { time_obj.Value = time; }

            fsm_.SendEvent("CLOSE_SEQ");
        }

        private void OnFinishFadeOut()
        {
            fade_in_ = false;

            if (fade_out_call_back_ != null)
            {
                fade_out_call_back_();
                // Cleared after the call so that a repeated finish signal does not run the same
                // callback twice.
                fade_out_call_back_ = null;
            }
        }

        private void OnFinishFadeIn()
        {
            fade_in_ = true;

            if (fade_in_call_back_ != null)
            {
                fade_in_call_back_();
                fade_in_call_back_ = null;
            }
        }

        private void Awake()
        {
            Instance = this;

            var root_object_obj = fsm_.FsmVariables.GetFsmGameObject("root_object");
            // Hands the FSM the object it animates by writing obj_ into its "root_object"
            // variable.
            root_object_obj.Value = obj_;
        }
    }
}
