#if UNITY_ANDROID

namespace GooglePlayGames {
    using GooglePlayGames.BasicApi;
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

#endif // UNITY_ANDROID
