/*
 * Owns the in-game rule state machine and three shared flags, tutorial mode, game finished and
 * cleared, which other code reads and writes through the properties. Awake publishes the component
 * as instance. Init then initialises the machine and moves it to Ready. SetNextState forwards each
 * transition to the machine and then raises onChangedStage.
 */
using UnityEngine;
using InGame.Rule;
using Utility;

namespace InGame
{
    public class InGameRule : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake and not cleared by this class, so with several instances the last one
        /// to wake is the one used.
        /// </summary>
        public static InGameRule instance = null;

        [SerializeField]
        private StateMachine state_machine_ = null;

        private bool tutorial_mode_ = false;
        public bool isTutorialMode
        {
            set
            {
                tutorial_mode_ = value;
            }

            get
            {
                return tutorial_mode_;
            }
        }

        private bool finish_game_ = false;
        public bool isFinishGame
        {
            set
            {
                finish_game_ = value;
            }

            get
            {
                return finish_game_;
            }
        }

        private bool clear_ = false;
        public bool isClear
        {
            set
            {
                clear_ = value;
            }

            get
            {
                return clear_;
            }
        }

        public delegate void OnChangedStage(InGameRuleFSMType type);
        public event OnChangedStage onChangedStage;

        public void Init()
        {
            state_machine_.Init();
            // Ready is requested through SetNextState, so onChangedStage subscribers already hear
            // about this first state.
            SetNextState(InGameRuleFSMType.Ready);
        }

        public void UnInit()
        {
            state_machine_.UnInit();
        }

        public void MoveFrame()
        {
            state_machine_.MoveFrame();
        }

        public void SetNextState(InGameRuleFSMType type)
        {
            state_machine_.SetNextState((int)type, true);

            // Subscribers are told after the request is handed to the state machine, and they
            // receive the enum value rather than its int cast.
            if(onChangedStage != null)
            {
                onChangedStage(type);
            }
        }

        private void Awake()
        {
            instance = this;
        }
    }
}
