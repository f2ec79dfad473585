// Stand-in for the Steam client through Steamworks.NET and its SteamManager script, which these machines
// lack: leaderboards and achievements are kept in memory (SteamState, readable by tests), and call
// results wait until SteamAPI.RunCallbacks delivers them, as the client does.
using System;
using System.Collections.Generic;
using System.Linq;

public static class SteamManager
{
    public static bool Initialized => true;
}

namespace Steamworks
{
    public struct AppId_t
    {
    }

    public struct CGameID
    {
        public CGameID(AppId_t appId)
        {
        }
    }

    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;
    }

    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;
    }

    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodKeepBest
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoreUploaded_t
    {
        public byte m_bSuccess;
        public int m_nScore;
        public byte m_bScoreChanged;
        public int m_nGlobalRankNew;
    }

    public class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func)
        {
            // This stub always passes bIOFailure as false, unlike Steam, which sets it when the
            // request fails.
            SteamState.handlers[hAPICall.m_SteamAPICall] = result => func((T)result, false);
        }
    }

    /// <summary>The stand-in's own state, no part of Steamworks: what a test reads back.</summary>
    public static class SteamState
    {
        /// <summary>Leaderboard name to the score kept on it.</summary>
        public static readonly Dictionary<string, int> Scores = new Dictionary<string, int>();
        /// <summary>Achievements set, and those that StoreStats has stored.</summary>
        public static readonly HashSet<string> Set = new HashSet<string>(), Stored = new HashSet<string>();
        internal static readonly List<string> boards = new List<string>();
        internal static readonly Dictionary<ulong, object> results = new Dictionary<ulong, object>();
        internal static readonly Dictionary<ulong, Action<object>> handlers = new Dictionary<ulong, Action<object>>();
        static ulong lastCall;

        internal static SteamAPICall_t Post(object result)
        {
            results[++lastCall] = result;
            return new SteamAPICall_t { m_SteamAPICall = lastCall };
        }

        internal static void Clear()
        {
            Scores.Clear();
            Set.Clear();
            Stored.Clear();
            boards.Clear();
            results.Clear();
            handlers.Clear();
        }
    }

    public static class SteamAPI
    {
        public static void RunCallbacks()
        {
            foreach (ulong call in SteamState.results.Keys.Where(SteamState.handlers.ContainsKey).ToList())
            {
                Action<object> handler = SteamState.handlers[call];
                object result = SteamState.results[call];
                SteamState.handlers.Remove(call);
                SteamState.results.Remove(call);
                handler(result);
            }
        }
    }

    public static class SteamFriends
    {
        /// <summary>
        /// This stub gives the operating system's user name, unlike Steam, which gives the player's
        /// Steam persona name.
        /// </summary>
        public static string GetPersonaName() => Environment.UserName;
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => new AppId_t();
    }

    public static class SteamUserStats
    {
        /// <summary>Finds the named board, which the stand-in makes on the first find; its handle is its place plus one.</summary>
        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            if (!SteamState.boards.Contains(pchLeaderboardName))
            {
                SteamState.boards.Add(pchLeaderboardName);
            }
            ulong handle = (ulong)SteamState.boards.IndexOf(pchLeaderboardName) + 1;
            // This stub always reports the board as found, making it on the first find, unlike
            // Steam, whose FindLeaderboard sets m_bLeaderboardFound to 0 for a board that does not
            // exist.
            return SteamState.Post(new LeaderboardFindResult_t { m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = handle }, m_bLeaderboardFound = 1 });
        }

        /// <summary>KeepBest, the one method: a higher stored score stands. An unknown board fails.</summary>
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            ulong handle = hSteamLeaderboard.m_SteamLeaderboard;
            if (handle == 0 || handle > (ulong)SteamState.boards.Count)
            {
                return SteamState.Post(new LeaderboardScoreUploaded_t { m_nScore = nScore });
            }
            string board = SteamState.boards[(int)handle - 1];
            bool changed = !SteamState.Scores.TryGetValue(board, out int kept) || nScore > kept;
            if (changed)
            {
                SteamState.Scores[board] = nScore;
            }
            // This stub always reports rank 1 and ignores the score details, unlike Steam, which
            // reports the new global rank and keeps the details.
            return SteamState.Post(new LeaderboardScoreUploaded_t { m_bSuccess = 1, m_nScore = nScore, m_bScoreChanged = (byte)(changed ? 1 : 0), m_nGlobalRankNew = 1 });
        }

        public static bool SetAchievement(string pchName)
        {
            SteamState.Set.Add(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            SteamState.Stored.UnionWith(SteamState.Set);
            return true;
        }
    }
}
