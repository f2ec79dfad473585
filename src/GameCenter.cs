/*
 * Connects the game to a Steam leaderboard and Steam achievements through Steamworks, and does
 * nothing on Steam whenever SteamManager reports that Steam is not initialized. Start requests the
 * leaderboard named "stars" asynchronously. Update pumps SteamAPI.RunCallbacks every frame, and
 * that pump is what delivers the find and upload results to the static handlers.
 * OnLeaderboardFindResult stores the leaderboard handle that PostScores later uploads to. Scores
 * are uploaded with the keep-best method, and achievements are set by id.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenter : MonoBehaviour
{
    static GameCenter mInstance = null;

    /// <summary>
    /// Becomes true when the leaderboard lookup callback runs.
    /// </summary>
    static bool s_initialized = false;

    /// <summary>
    /// These are static so each pending request's CallResult lives beyond the method that started
    /// it. Their handlers run from RunCallbacks in Update.
    /// </summary>
    static Steamworks.CallResult<Steamworks.LeaderboardFindResult_t> m_findResult = new Steamworks.CallResult<Steamworks.LeaderboardFindResult_t>();
    static Steamworks.CallResult<Steamworks.LeaderboardScoreUploaded_t> m_uploadResult = new Steamworks.CallResult<Steamworks.LeaderboardScoreUploaded_t>();

    /// <summary>
    /// Holds the default handle until OnLeaderboardFindResult stores the one it found.
    /// </summary>
    private static Steamworks.SteamLeaderboard_t s_currentLeaderboard;
    private const string s_leaderboardName = "stars";
    /// <summary>
    /// With keep-best, Steam keeps the player's best entry instead of overwriting it with every
    /// upload.
    /// </summary>
    private const Steamworks.ELeaderboardUploadScoreMethod s_leaderboardMethod = Steamworks.ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;

    private Steamworks.CGameID m_GameID;

    void Awake()
    {
        mInstance = this;
    }

    public static GameCenter GetInstance()
    {
        return mInstance;
    }

    void Start()
    {
        // Without Steam initialized, no lookup is requested and the leaderboard handle stays at
        // its default.
        if (SteamManager.Initialized)
        {
            string name = Steamworks.SteamFriends.GetPersonaName();

            m_GameID = new Steamworks.CGameID(Steamworks.SteamUtils.GetAppID());

            Debug.Log(name);

            // Get leaderboard information for posting/getting scores
            Steamworks.SteamAPICall_t hSteamAPICall = Steamworks.SteamUserStats.FindLeaderboard(s_leaderboardName);
            // The lookup is asynchronous, so OnLeaderboardFindResult runs on a later frame, from
            // RunCallbacks.
            m_findResult.Set(hSteamAPICall, OnLeaderboardFindResult);
        }
    }

    void Update()
    {
        if (!SteamManager.Initialized)
        {
            return;
        }

        // Without this pump, neither the find handler nor the upload handler would ever run.
        Steamworks.SteamAPI.RunCallbacks();
    }

    void ProcessAuthentication(bool success)
    {
    }

    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        if (achievements.Length == 0)
        {
            Debug.Log("no achievements found");
        }
        else
        {
            Debug.Log("Got " + achievements.Length + " achievements");
        }
    }

    public void ShowLeaderBoards()
    {
        Application.OpenURL("http://steamcommunity.com//stats/YOUR_APP_ID/leaderboards");
    }

    public void ShowAchievements()
    {
        Application.OpenURL("http://steamcommunity.com//stats/YOUR_APP_ID/achievements");
    }

    public void PostScores(long highscore)
    {
        // This log line runs even when Steam is not initialized.
        Debug.Log("Posting score " + highscore + " stars");

        if (SteamManager.Initialized)
        {
            Debug.Log("uploading score(" + highscore + ") to steam leaderboard(stars)");

            // Steam leaderboard scores are 32-bit, so the long is cast to int. No detail data is
            // attached (null details, count 0). The result is logged by OnLeaderboardUploadResult.
            Steamworks.SteamAPICall_t hSteamAPICall = Steamworks.SteamUserStats.UploadLeaderboardScore(s_currentLeaderboard, s_leaderboardMethod, (int)highscore, null, 0);
            m_uploadResult.Set(hSteamAPICall, OnLeaderboardUploadResult);

            // SetAchievement in PostAchievement only changes the local state; StoreStats is what
            // sends stats and achievements to Steam, so achievements set there go out on the next
            // StoreStats call, such as this one.
            Steamworks.SteamUserStats.StoreStats();
        }
    }

    public void PostAchievement(string id, double value = 100, int steps = 1)
    {
        Debug.Log("Posting achievement " + id);
        if (SteamManager.Initialized)
        {
            // This is skipped when Steam is not initialized, so the achievement is only logged.
            Steamworks.SteamUserStats.SetAchievement(id);
        }
    }

    static void HighScoreCallback(bool result)
    {
        if (result == true)
        {
            Debug.Log("leaderboard submission successful");
        }
        else
        {
            Debug.Log("leaderboard submission failed");
        }
    }

    static void OnLeaderboardFindResult(Steamworks.LeaderboardFindResult_t pCallback, bool failure)
    {
        Debug.Log("STEAM LEADERBOARDS: Found - " + pCallback.m_bLeaderboardFound + " leaderboardID - " + pCallback.m_hSteamLeaderboard.m_SteamLeaderboard);
        // Every later PostScores upload uses this handle.
        s_currentLeaderboard = pCallback.m_hSteamLeaderboard;
        s_initialized = true;
    }

    static void OnLeaderboardUploadResult(Steamworks.LeaderboardScoreUploaded_t pCallback, bool failure)
    {
        // Only logs the upload outcome, including the new global rank and whether the stored score
        // changed.
        Debug.Log("STEAM LEADERBOARDS: failure - " + failure + " Completed - " + pCallback.m_bSuccess + " NewScore: " + pCallback.m_nGlobalRankNew + " Score " + pCallback.m_nScore + " HasChanged - " + pCallback.m_bScoreChanged);
    }

    void OnDestroy()
    {
        SignOut();
    }

    public void SignIn()
    {
    }

    public void SignOut()
    {
    }
}
