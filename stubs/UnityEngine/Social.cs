// Stand-in for the Unity engine: the social API (Social, with an Active platform another stand-in can replace).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online = 0, OnlineAndAway = 1, OnlineAndBusy = 2, Offline = 3, Playing = 4 }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
        void Authenticate(ILocalUser user, Action<bool, string> callback);
    }

    // The engine's own platform: nobody is signed in on this machine, so sign-in fails.
    public class Local : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();
        public ILocalUser localUser => user;
        /// <summary>
        /// Reports fail because no one is ever signed in here; Unity's Local platform stores the
        /// score or progress and reports success.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(user.authenticated);
        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(user.authenticated);
        public void ShowAchievementsUI() => Debug.Log("[Social] ShowAchievementsUI: no user signed in");
        public void ShowLeaderboardUI() => Debug.Log("[Social] ShowLeaderboardUI: no user signed in");
        public void Authenticate(ILocalUser u, Action<bool> callback) => u.Authenticate(callback);
        public void Authenticate(ILocalUser u, Action<bool, string> callback) => u.Authenticate(callback);

        class LocalUser : ILocalUser
        {
            public string userName => "";
            public string id => "";
            public bool isFriend => false;
            public UserState state => UserState.Offline;
            public Texture2D image => null;
            public bool authenticated => false;
            public bool underage => false;
            public IUserProfile[] friends => new IUserProfile[0];
            /// <summary>
            /// Sign-in always fails in this stub, whereas Unity's Local platform marks a local test
            /// user as authenticated and reports success.
            /// </summary>
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
            public void Authenticate(Action<bool, string> callback) => callback?.Invoke(false, "No local player on this device.");
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get => active ??= new Local(); set => active = value; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
