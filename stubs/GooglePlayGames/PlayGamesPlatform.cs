// Stands in for the Google Play Games plug-in's PlayGamesPlatform and PlayGamesLocalUser.
// A plain stand-in, not the service: it signs in a local player, records the achievements and
// scores reported to it, and keeps saved games as files in a local folder.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static readonly string DefaultSavedGamesFolder = Path.Combine(Path.GetTempPath(), "PlayGamesSavedGames");

        static PlayGamesPlatform instance;

        /// <summary>Host setting: the folder that holds one file per saved game. Kept across engine resets.</summary>
        public static string SavedGamesFolder = DefaultSavedGamesFolder;

        /// <summary>Test-facing: achievement id -> highest progress reported while signed in.</summary>
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        /// <summary>Test-facing: leaderboard id -> best score reported while signed in.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        static PlayGamesPlatform()
        {
            Engine.Resetting += Reset;
        }

        static void Reset()
        {
            instance = null;
            DebugLogEnabled = false;
            Achievements.Clear();
            Scores.Clear();
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        /// <summary>The stand-in has nothing to configure.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
        }

        /// <summary>Makes this platform the one Social forwards to.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        readonly PlayGamesLocalUser user;
        readonly ISavedGameClient savedGames;

        PlayGamesPlatform()
        {
            user = new PlayGamesLocalUser(this);
            savedGames = new FileSavedGameClient(this);
        }

        internal bool SignedIn { get; private set; }

        public ILocalUser localUser { get { return user; } }

        public ISavedGameClient SavedGame { get { return savedGames; } }

        /// <summary>Signs in the local player; always succeeds.</summary>
        public void Authenticate(Action<bool> callback)
        {
            if (!SignedIn)
            {
                SignedIn = true;
                Debug.Log("Play Games: signed in as " + user.userName);
            }
            if (callback != null) callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!SignedIn || string.IsNullOrEmpty(achievementID))
            {
                Debug.LogWarning("Play Games: progress for " + achievementID + " not recorded (not signed in or no id).");
                if (callback != null) callback(false);
                return;
            }
            double old;
            if (!Achievements.TryGetValue(achievementID, out old) || progress > old)
                Achievements[achievementID] = progress;
            if (DebugLogEnabled) Debug.Log("Play Games: achievement " + achievementID + " progress " + progress);
            if (callback != null) callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!SignedIn || string.IsNullOrEmpty(board))
            {
                Debug.LogWarning("Play Games: score for " + board + " not recorded (not signed in or no id).");
                if (callback != null) callback(false);
                return;
            }
            long old;
            if (!Scores.TryGetValue(board, out old) || score > old)
                Scores[board] = score;
            if (DebugLogEnabled) Debug.Log("Play Games: leaderboard " + board + " score " + score);
            if (callback != null) callback(true);
        }

        /// <summary>Prints the recorded achievements in place of the achievements screen.</summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements: " + Listing(Achievements, "%"));
        }

        /// <summary>Prints the recorded scores in place of the leaderboard screen.</summary>
        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games leaderboards: " + Listing(Scores, ""));
        }

        /// <summary>"id value+unit" for each id in order, or "none".</summary>
        static string Listing<T>(Dictionary<string, T> values, string unit)
        {
            var ids = new List<string>(values.Keys);
            ids.Sort(StringComparer.Ordinal);
            return ids.Count == 0 ? "none" : string.Join(", ", ids.ConvertAll(id => id + " " + values[id] + unit));
        }
    }

    /// <summary>The local player of the stand-in; signing in goes through the platform.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public void Authenticate(Action<bool> callback)
        {
            platform.Authenticate(callback);
        }

        public bool authenticated { get { return platform.SignedIn; } }

        public string userName { get { return "Local Player"; } }

        /// <summary>Named only by the plug-in fragment in src; bare declaration.</summary>
        public class PlayerStats
        {
        }
    }
}
