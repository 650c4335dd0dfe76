// Stand-in for the sign-in and leaderboard service: Unity's Social API (UnityEngine.Social,
// UnityEngine.SocialPlatforms) and Google Play Games (GooglePlayGames). Sign-in answers yes unless a
// test refuses it; once signed in, each board keeps its best score, each achievement its progress
// and its steps, and the "UI" calls print them.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static bool signInAllowed = true;
        static bool signedIn;
        static readonly SortedDictionary<string, long> boards = new SortedDictionary<string, long>();
        static readonly SortedDictionary<string, double> progress = new SortedDictionary<string, double>();
        internal static readonly SortedDictionary<string, int> steps = new SortedDictionary<string, int>();

        public static ILocalUser localUser { get; } = new LocalUser();

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                signedIn = signInAllowed;
                Debug.Log("Sign-in: " + (signedIn ? "signed in" : "refused"));
                callback(signedIn);
            }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn && (!boards.TryGetValue(board, out var best) || score > best)) boards[board] = score;
            Debug.Log("Score " + score + " reported to " + board + (signedIn ? "" : ": not signed in"));
            callback(signedIn);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn) Social.progress[achievementID] = progress;
            callback(signedIn);
        }

        internal static bool IncrementAchievement(string achievementID, int stepsToIncrement)
        {
            if (signedIn) steps[achievementID] = (steps.TryGetValue(achievementID, out var done) ? done : 0) + stepsToIncrement;
            return signedIn;
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards:");
            foreach (var board in boards) Debug.Log("  " + board.Key + ": " + board.Value);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements:");
            foreach (var achievement in progress) Debug.Log("  " + achievement.Key + ": " + achievement.Value + "%");
            foreach (var achievement in steps) Debug.Log("  " + achievement.Key + ": " + achievement.Value + " steps");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

// Named by the game's scripts, which use none of its types; this one only makes it exist.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    internal static class NamespaceMarker
    {
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>
        /// The configuration is dropped here, whereas in Google Play Games it configures the
        /// platform instance.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        /// <summary>
        /// Returns the one instance without making it Social's active platform, as Google Play
        /// Games' Activate does; Social in this stub keeps the scores itself.
        /// </summary>
        public static PlayGamesPlatform Activate() => Instance;

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) =>
            callback(UnityEngine.Social.IncrementAchievement(achievementID, steps));
    }
}
