/*
 * Specializes the generic popup manager for server-connect popup types and popups; it adds no
 * members.
 */
using UnityEngine;
using Common.UI;

namespace ServerConnect.UI
{
    public class PopupUIManager : Common.UI.PopupUIManager<PopupUIType, PopupUI>
    {

    }
}
