/*
 * Gives the server-connect pages a base class that reports the ServerConnect page type and
 * implements every life-cycle method as empty. A subclass overrides only the steps it needs.
 */
using UnityEngine;
using Common.UI;

namespace ServerConnect.UI
{
    public class PageUI : Common.UI.PageUI<PageUIType>
    {
        public override PageUIType Type
        {
            get { return PageUIType.ServerConnect; }
        }

        public override void Init()
        {
            
        }

        public override void UnInit()
        {

        }

        public override void Active(PageEventListener listener)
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
