/*
 * Binds the generic page manager to the game page types and PageUI pages.
 */
using Common;
using Common.UI;

namespace InGame.UI
{
    public class PageUIManager : Common.UI.PageUIManager<PageUIType, PageUI>
    {
    }
}
