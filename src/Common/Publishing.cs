using UnityEngine;

namespace Common
{
    // =============================================
    // [s] 어플 게시 관련 함수 모음
    // =============================================
    public static class Publishing
    {
        public static void OpenMarketPage()
        {
            Application.OpenURL(@"https://play.google.com/store/apps/details?id=com.ixrano.stormborne3");
        }

        public static void OpenPrivacyPolicyPage()
        {
            Application.OpenURL(@"https://docs.example/EULA+-+Privacy+Policy");
        }
        public static void OpenTermsOfUsePage()
        {
            Application.OpenURL(@"https://docs.example/EULA+-+Terms+of+Use");
        }

        /// <summary>
        /// Each info pair becomes one "key : value" line between two dashed lines, and the message
        /// follows after a newline.
        /// </summary>
        public static void SendBugReport(string title, string messsage, params Utility.Tuple<string, string>[] info_list)
        {
            string info = string.Empty;
            {
                System.Text.StringBuilder build = new System.Text.StringBuilder();

                build.AppendLine(@"----------------------------");

                foreach(var temp in info_list)
                {
                    build.AppendFormat(@"{0} : {1}", temp.Item1, temp.Item2);
                    build.AppendLine();
                }

                build.AppendLine(@"----------------------------");

                info = build.ToString();
            }
            
            // Title and body are escaped before they are put into the mailto link, so characters such as
            // & or ? in them stay part of the text.
            Application.OpenURL(@"mailto:" + @"dev@" + @"studio" + @".example" + 
                                @"?subject=" + System.Uri.EscapeDataString(title ?? string.Empty) + 
                                @"&body=" + System.Uri.EscapeDataString(info + "\n" + messsage));
        }
    }
    // =============================================
    // [e] 어플 게시 관련 함수 모음
    // =============================================
}
