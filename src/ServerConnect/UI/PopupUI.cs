/*
 * Gives the server-connect popups a base class whose life-cycle methods are all empty and whose
 * Type reports PopupUIType.Count. Subclasses override the parts they use.
 */
using UnityEngine;
using Common.UI;

namespace ServerConnect.UI
{
    public class PopupUI : global::Common.UI.PopupUI<PopupUIType>
    {
        public override PopupUIType Type
        {
            get { return PopupUIType.Count; }
        }

        public override void Init()
        {
            
        }

        public override void UnInit()
        {

        }

        public override void Active(Utility.Params param)
        {

        }

        public override void Deactive()
        {

        }

        public override void MoveFrame()
        {

        }

        public override void Refresh()
        {

        }
    }
}
