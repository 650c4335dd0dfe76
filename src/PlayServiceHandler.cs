/*
 * Wraps Google Play Games sign-in, achievements and leaderboards through Unity's Social API. Start
 * registers the scene instance. Guarded by the static attempted flag, it initializes and activates
 * the Play Games platform once per app run and starts authentication, whose callback records the
 * result in the static IsLoggedIn. The two UI methods show achievements or leaderboards when
 * logged in; otherwise they rerun initialization and sign-in instead of showing anything. The
 * static report methods send progress or scores without checking login and discard the outcome.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayServiceHandler : MonoBehaviour
{
    public static PlayServiceHandler Instance { get; private set; }

    /// <summary>
    /// Falls back to a scene search when called before any Start has set Instance.
    /// </summary>
    public static PlayServiceHandler getInstance()
    {
        return Instance == null ? FindObjectOfType<PlayServiceHandler>() : Instance;
    }


    public static string UserId = string.Empty;
    public static bool IsLoggedIn = false;
    /// <summary>
    /// Static fields outlive scene loads, so a reloaded scene does not sign in again.
    /// </summary>
    public static bool attempted = false;


    void Start()
    {
        Instance = this;
        if (attempted == false)
        {
            attempted = true;
            startPlayService();
        }
    }

    public void startPlayService()
    {
        PlayGamesClientConfiguration config = new
                PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.DebugLogEnabled = true;
        // Order matters: the configuration is installed before Activate makes Play Games the
        // Social platform used by signIn.
        PlayGamesPlatform.Activate();
        signIn();
    }

    public void signIn()
    {
        Debug.Log("sigining in");
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                // Stored as a lasting preference, unlike IsLoggedIn, which resets each run.
                PlayerPrefs.SetInt(Constants.ONCELOGGEDIN, 1);
                IsLoggedIn = true;
            }
            else
            {
                IsLoggedIn = false;
            }
        });
    }

    public static void UnlockAchievements(string id)
    {
        // Progress 100 reports the achievement as fully completed.
        Social.ReportProgress(id, 100, success => { });
    }

    public static void IncrementAchievements(string id, int stepsToIncrement)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (success) => { });
    }


    public void showAchievementsUI()
    {
        Debug.Log("achievement show");
        if (IsLoggedIn)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            startPlayService();
        }
    }

    public static void addScoreToLeaderBoard(string leaderBoardId, long score)
    {
        Social.ReportScore(score, leaderBoardId, success =>
        {
            if (success)
            {
            }
        });
    }

    public static void addCoinsToLeaderBoard(string leaderBoardId, long coins)
    {
        Social.ReportScore(coins, leaderBoardId, success =>
        {
            if (success)
            {
            }
        });
    }

    public static void addTotalPlayedToLeaderBoard(string leaderBoardId, long totalPlayed)
    {
        Social.ReportScore(totalPlayed, leaderBoardId, success =>
        {
            if (success)
            {
            }
        });
    }

    public void showLeaderBoardUI()
    {
        Debug.Log("leaderboard show");

        if (IsLoggedIn)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            startPlayService();
        }
    }

    void retrieveHighScore()
    {
    }
}
