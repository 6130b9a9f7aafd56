// Stands in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms).
// A plain stand-in: it only forwards to the active platform (the Google Play Games stand-in once
// the game activates it); no social service is rebuilt here.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The player signed in on this device.</summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
    }

    /// <summary>A social service: a local user, achievements and leaderboards.</summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Forwards to Active. With no platform set, a small default answers every call with false and
    /// logs it, so nothing is signed in or recorded.
    /// </summary>
    public static class Social
    {
        static ISocialPlatform active;
        static readonly NoPlatform none = new NoPlatform();

        static Social()
        {
            Engine.Resetting += () => active = null;
        }

        public static ISocialPlatform Active
        {
            get { return active ?? none; }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        /// <summary>The default when no platform is active: signs nobody in, records nothing.</summary>
        sealed class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }
            public string userName { get { return ""; } }

            public void Authenticate(Action<bool> callback)
            {
                Debug.LogWarning("Social: no platform is active; sign-in fails.");
                if (callback != null) callback(false);
            }

            public void ReportProgress(string achievementID, double progress, Action<bool> callback)
            {
                Debug.LogWarning("Social: no platform is active; progress for " + achievementID + " is not recorded.");
                if (callback != null) callback(false);
            }

            public void ReportScore(long score, string board, Action<bool> callback)
            {
                Debug.LogWarning("Social: no platform is active; score for " + board + " is not recorded.");
                if (callback != null) callback(false);
            }
        }
    }
}
