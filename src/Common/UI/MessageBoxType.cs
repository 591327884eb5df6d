using System;

namespace Common.UI
{
    public enum MessageBoxType
    {
        /// <summary>
        /// Progress is 0, so an unset MessageBoxType is Progress.
        /// </summary>
        Progress,	// 프로그래스 1개
        Ok,		    // 확인 1개
        Ok_Cancel,	// 전체
    }
}
