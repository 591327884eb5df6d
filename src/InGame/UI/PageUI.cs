/*
 * Game-side page base that reports the Game page type and gives every lifecycle method an empty
 * body, so a subclass such as GamePageUI overrides only what it needs.
 */
using Common;
using Common.UI;

namespace InGame.UI
{
    public class PageUI : Common.UI.PageUI<PageUIType>
    {
        public override PageUIType Type
        {
            get
            {
                return PageUIType.Game;
            }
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
