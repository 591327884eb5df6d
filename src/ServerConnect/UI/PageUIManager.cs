/*
 * Specializes the generic page manager for server-connect page types and pages; it adds no
 * members.
 */
using UnityEngine;
using Common.UI;

namespace ServerConnect.UI
{
    public class PageUIManager : Common.UI.PageUIManager<PageUIType, PageUI>
    {
        
    }
}
