/*
 * Shows a level-up notice for an elixir: its icon, its new level and a localized message. Awake
 * registers the static instance, hands obj_ to the PlayMaker FSM and hides it. Show fills the
 * widgets and then sends the FSM its start event.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame.UI
{
    public class ElixirLevelUpNoticeUI : MonoObject
    {
        static public ElixirLevelUpNoticeUI instance;

        [SerializeField] private PlayMakerFSM fsm_ = null;
        [SerializeField] private GameObject obj_ = null;
        [SerializeField] private UITexture icon_texture_ = null;
        [SerializeField] private UILabel level_label_ = null;
        [SerializeField] private UILabel content_label_ = null;

        public void Show(ElixirInfo info)
        {
            icon_texture_.mainTexture = info.elixirTableData.iconTexture;

            // The "#,##0" format inserts the culture's group separator. For example, 1234 becomes
            // "Lv.1,234".
            level_label_.text = string.Format("Lv.{0:#,##0}", info.level);
            content_label_.text = StringTable.Format("KEY_ELIXIR_9", info.elixirTableData.name);

            // Show never activates obj_ itself, so making the notice visible is left to the FSM,
            // which received obj_ through root_object in Awake.
            fsm_.SendEvent("OPEN_START_SEQ");
        }

        void Awake()
        {
            instance = this;

            // This binds the FSM's root_object variable to obj_ before obj_ is hidden. The FSM
            // then works on this panel.
            var root_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
            root_object.Value = obj_;

            obj_.SetActive(false);
        }
    }
}
