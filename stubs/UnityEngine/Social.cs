// Stand-in for the platform's sign-in and leaderboard service (UnityEngine.Social), not rebuilt:
// nobody is ever signed in, every request is refused, and the UI calls say so.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Each callback here runs at once, inside the call that takes it, with false or an empty score
    /// array, so its effects come before that call returns.
    /// </summary>
    public interface IScore { }

    public interface ILeaderboard
    {
        string id { get; set; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
            public string userName { get { return ""; } }
            public string id { get { return ""; } }
            public bool underage { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
        }

        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
        }

        public static ILocalUser localUser { get; } = new LocalUser();
        public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
        public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
        public static void LoadScores(string board, Action<IScore[]> callback) { callback(new IScore[0]); }
        public static void ShowLeaderboardUI() { Debug.Log("Leaderboard: the platform's leaderboard service is not available here"); }
        public static void ShowAchievementsUI() { Debug.Log("Achievements: the platform's leaderboard service is not available here"); }
    }
}
