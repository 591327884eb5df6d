/*
 * Holds the out-game page type and sub type set for a later page change, as a singleton that other
 * code sets and reads; Clear and ResetSingleton return it to Unknown with an empty sub type.
 */
using UnityEngine;

namespace Common
{
    // =============================================
    // [s] OutGamePageNavigator
    // =============================================
    public class OutGamePageNavigator : Utility.MonoSingleton<OutGamePageNavigator>
    {
        #region API
        public OutGamePageType  pageType      { get { return page_type_; } }
        public string           subType       { get { return sub_type_; } }
        /// <summary>
        /// True once any page type other than Unknown has been set, whatever the sub type is.
        /// </summary>
        public bool             isChanged     { get { return (OutGamePageType.Unknown != page_type_); } }

        public void SetPageType(OutGamePageType page_type)
        { 
            page_type_ = page_type;
        }
        public void SetPageSubType(string sub_type)
        {
            sub_type_ = sub_type;
        }

        /// <summary>
        /// Resets both values, so isChanged reads false afterwards.
        /// </summary>
        public void Clear()
        {
            page_type_ = OutGamePageType.Unknown;
            sub_type_  = System.String.Empty;
        }
        #endregion
        #region 상속 메서드
        public override void ResetSingleton()
        {
            Clear();
        }
        #endregion
        #region 멤버 변수
        private OutGamePageType page_type_ = OutGamePageType.Unknown;
        private string          sub_type_  = System.String.Empty;
        #endregion
    }
    // =============================================
    // [e] OutGamePageNavigator
    // =============================================
}
