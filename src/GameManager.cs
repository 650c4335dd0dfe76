/*
 * Drives one run of the game and the menus around it. Start restores saved coins, the selected
 * plane, purchase flags and the control mode from PlayerPrefs, and sets up the plane carousel
 * buttons. StartGame hides the menu, enables enemies and the chosen control, then calls Retry to
 * zero the run. While Started is set, Update advances a float clock whose whole seconds refresh
 * the timer text and the saved best time. End scores the run and hands over to AdManager; a
 * finished rewarded video resumes through ContinueGame, while a skipped or failed one reloads the
 * scene. Next, Previous and PlaneSelection step through Planebuc and spend coins on locked planes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Scriptes;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    int cSec;
    public GameObject timePanel;
    public AudioSource buyBtnSnd;
    public Image highScoreImg;
    public Text highScoreTxt;
    public Text timeScoreTxt;
    /// <summary>
    /// Reset to false in Start and Retry, and set to true by AdClick when the rewarded video is
    /// requested.
    /// </summary>
    public bool adShown = false;

    public Animation reverseInfo;
    public Animation playAnimation;
    public Animation logoAnimation;
    public Sprite hoverCtrl;
    public Sprite fixedCtrl;
    public Button controlBtn;

    int prevMoney;
    int money;
    /// <summary>
    /// Static, so other scripts can read it without a reference. StartGame, UnpauseGame and
    /// ContinueGame set it; Start, PauseGame and End clear it.
    /// </summary>
    public static bool startTime = false;
    public static GameManager Instance { get; set; } = null;
    /// <summary>
    /// While Instance is null, this searches the scene with FindObjectOfType on every call instead
    /// of caching the result.
    /// </summary>
    public static GameManager GetInstance() {
        return Instance == null ? FindObjectOfType<GameManager>() : Instance;
    }
    public GameObject infoPanel;
    
    public Button play;
    public Button buy;
    public Text planeMoney;

    public GameObject EnemyManager;
    public GameObject Play;
    
    public GameObject Endgame;
    public GameObject Pause;
    public GameObject Analog;
    public GameObject Pausedgame;
    public Text Timer;
    /// <summary>
    /// _secondFloat accumulates scaled frame time and _second is its truncated value.
    /// _previousSecond holds the last whole second shown, so the timer text and best time are
    /// written once per second rather than every frame.
    /// </summary>
    int _second = 0;
    int _previousSecond = 0;
    float _secondFloat = 0;
    int _minute = 0;
    public Text Score;
    public Text Highscore;
    public Text YourScore;
    public Text ExplosionScore;
    
    public Text CoinCount;
    [HideInInspector]
    public bool Started = false;
    int _totalScore;
    int _p;
    int _al;
    int _coinCount;
    int _explodeCount;
    public int scoreTest;

    bool _analog;

    public GameObject Plane;
    public GameObject Gamelogo;
    public GameObject Right;
    public GameObject Left;

    public GameObject SettingPanel;
    public GameObject aboutPanel;
    /// <summary>
    /// Mirrors the PlayerPrefs key "_al": 0 selects AnalogArr[0] with the fixedCtrl sprite, and 1
    /// selects AnalogArr[1] with hoverCtrl.
    /// </summary>
    int _controlMode;
    /// <summary>
    /// Plane previews; the single active entry is the selected plane. Start, Next and Previous
    /// index up to 9, so the array needs ten entries.
    /// </summary>
    public GameObject[] Planebuc;
    public GameObject[] AnalogArr;

    int _planeIndex;
    
    void Start()
    {
        // The best-time text stays hidden on the menu until StartGame shows it.
        timeScoreTxt.gameObject.SetActive(false);
        startTime = false;
        // With vSync on, Unity ignores targetFrameRate, so vSync is turned off first for the 60
        // fps cap to apply.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        adShown = false;
        highScoreTxt.text = PlayerPrefs.GetInt(Constants.HighScore).ToString();
        // On first launch the key is absent and reads 0. That grants 100 coins once and stores the
        // flag, so later launches skip the grant; _coinCount is re-read at the end of Start in
        // both cases.
        var gameOpenOnce = PlayerPrefs.GetInt(Constants.GameOpenOnce);
        if( gameOpenOnce == 0) {
            PlayerPrefs.SetInt(Constants.GameOpenOnce,  1);
            _coinCount = 100;
            CoinCount.text = _coinCount.ToString();
            PlayerPrefs.SetInt(Constants.coin, _coinCount);
        }
        

        // Time.timeScale is static and survives a scene reload, so a run paused or ended at
        // timeScale 0 would otherwise start frozen.
        Time.timeScale = 1;
        money = PlayerPrefs.GetInt(Constants.money);
        var selected = PlayerPrefs.GetInt("_p");

        // Only the saved index stays active. Its "bool"+index flag equal to 1 shows Play;
        // otherwise Buy is shown with the saved price.
        for (int i = 0; i < Planebuc.Length; i++)
        {
            Planebuc[i].SetActive(i == selected);
            if (Planebuc[i].activeInHierarchy)
            {
                var isBought = PlayerPrefs.GetInt("bool" + i);
                if (isBought == 1)
                {
                    play.gameObject.SetActive(true);
                    buy.gameObject.SetActive(false);
                }
                else
                {
                    play.gameObject.SetActive(false);
                    buy.gameObject.SetActive(true);
                    planeMoney.text = money.ToString();
                }
            }
        }

        // Plane 0 is always playable and first, so Left is hidden; plane 9 is last, so Right is
        // hidden.
        if (Planebuc[0].activeInHierarchy)
        {
            play.gameObject.SetActive(true);
            buy.gameObject.SetActive(false);
            Left.SetActive(false);
        }
        else if (Planebuc[9].activeInHierarchy)
        {
            Right.SetActive(false);
        }

        transform.eulerAngles = new Vector3(0, 0, 0);
        Analog.SetActive(false);

        // Covers both branches above: after a first-launch grant this reads back the 100 just
        // stored.
        _coinCount = PlayerPrefs.GetInt(Constants.coin);
        CoinCount.text = _coinCount.ToString();
        SoundManager.getInstance().CheckSound();
        CheckController();
    }

    public void CheckController()
    {
        // Any value other than 0 shows the hover sprite, the same mapping AnalogSetting toggles
        // between.
        if(PlayerPrefs.GetInt("_al") == 0)
        {
            controlBtn.image.sprite = fixedCtrl;
        } 
        else
        {
            controlBtn.image.sprite = hoverCtrl;
        }
           
    }

    public void StartGame()
    {
        _secondFloat = 0;
        timePanel.SetActive(true);
        timeScoreTxt.gameObject.SetActive(true);
        // Restarts AdManager's own timer together with the run clock.
        AdManager.GetInstance().time = 0;
        startTime = true;
        highScoreImg.enabled = false;
        highScoreTxt.enabled = false;
        logoAnimation.Play();
        playAnimation.Play();
        Timer.gameObject.SetActive(true);
        Started = true;
        Analog.SetActive(true);
        EnemyManager.SetActive(true);
        Pause.SetActive(true);
        Plane.GetComponent<PlayerScript>().Speed = 12f;
        Right.SetActive(false);
        Left.SetActive(false);
        // The saved mode indexes AnalogArr directly, so "_al" must be 0 or 1.
        AnalogArr[PlayerPrefs.GetInt("_al")].SetActive(true);
       // The menu objects are hidden after 0.5 s so the logo and play animations started above can
       // run first.
       StartCoroutine(DisablePlayArea());
        Retry();
    }

    
    /// <summary>
    /// Resets the clock to 0 and clears kills and leftover objects tagged with the coin tag or
    /// "Finish".
    /// </summary>
    public void Retry()
    {
        // Refills AdManager's fillValue to 100 at the start of each run.
        AdManager.GetInstance().fillValue = 100;
        
        adShown = false;
        _secondFloat = 0;
        _second = (int)_secondFloat;
        // With _previousSecond at 0, the first whole second elapsed passes the check in
        // SecondUpdate and updates the timer text.
        _previousSecond = 0;
        Timer.text = SecondsToMinutesString(_second);
        // "besttime" defaults to 0, which formats as "00:00".
        timeScoreTxt.text = "BEST " + SecondsToMinutesString(PlayerPrefs.GetInt("besttime", 0));
        _explodeCount = 0;
        Plane.SetActive(true);
        ExplosionScore.text = _explodeCount.ToString();
        Plane.transform.eulerAngles = new Vector3(0, 0, 0);
        Endgame.SetActive(false);
        Time.timeScale = 1;
        GameObject[] coins = GameObject.FindGameObjectsWithTag(Constants.coinTag);
        foreach (GameObject clone in coins)
        {
            Destroy(clone);
        }
        SoundManager.getInstance().CheckSound();
        
        GameObject[] missiles = GameObject.FindGameObjectsWithTag(Constants.Finish);
        foreach (GameObject clone in missiles)
        {
            Destroy(clone);
        }


    }
    
    private IEnumerator DisablePlayArea()
    {
        yield return new WaitForSeconds(0.5f);
        Play.SetActive(false);
        Gamelogo.SetActive(false);
    }
    public void PauseGame()
    {
        startTime = false;
        // A timeScale of 0 makes Time.deltaTime 0, so Update keeps running but SecondUpdate stops
        // advancing the clock until UnpauseGame.
        Time.timeScale = 0;
        Pausedgame.SetActive(true);
        Pause.SetActive(false);
        Analog.SetActive(false);
    }

    public void UnpauseGame()
    {
        
        startTime = true;
        SoundManager.getInstance().CheckSound();
        Pausedgame.SetActive(false);
        Time.timeScale = 1;
        Pause.SetActive(true);
        Analog.SetActive(true);
        // Re-reads "_al" instead of reusing the control chosen in StartGame, so the active control
        // follows the current saved mode.
        if(PlayerPrefs.GetInt("_al") == 0)
        {
            AnalogArr[0].SetActive(true);
            AnalogArr[1].SetActive(false);
        } else
        {
            AnalogArr[0].SetActive(false);
            AnalogArr[1].SetActive(true);
        }
    }

    public void ReloadGame()
    {
        // Reloading rebuilds every scene object; the static startTime is reset by Start.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Ends a run. TotalScore runs first so that the high score is already saved when it is shown,
    /// reported to the leaderboard and used by CheckADState.
    /// </summary>
    public void End()
    {
        TotalScore();
        var score = PlayerPrefs.GetInt(Constants.HighScore, 0);
        Highscore.text = score.ToString();
        
        // Reports the stored high score rather than this run's total.
        PlayServiceHandler.addScoreToLeaderBoard("YOUR_LEADERBOARD_ID", score);
        startTime = false;
        Endgame.SetActive(true);
        Analog.SetActive(false);
        Pause.SetActive(false);
        // The enemy manager's scheduled invokes are cancelled before its object is deactivated.
        EnemyManagerScript.GetInstance().Cancel_Invoke();
        EnemyManager.SetActive(false);
        AdManager.GetInstance().CheckADState();
    }
    public void Setting()
    {
        SettingPanel.SetActive(true);
        
    }
    public void SettingExit()
    {
        // Plays the closing animation; DisablePanel then hides the panel 0.3 s later.
        SettingPanel.GetComponent<Animator>().Play("reverse");
        StartCoroutine(DisablePanel());
    }
    public void AnalogSetting()
    {
        // Toggles the saved mode between 0 and 1; any other stored value is left unchanged.
        _controlMode = PlayerPrefs.GetInt("_al");
        if (_controlMode == 1)
        {
            _controlMode = 0;
            PlayerPrefs.SetInt("_al", 0);
            controlBtn.image.sprite = fixedCtrl;
        }
        else if (_controlMode == 0)
        { 
            _controlMode = 1;
            PlayerPrefs.SetInt("_al", 1);
            controlBtn.image.sprite = hoverCtrl;
        }
    }


    void Update()
    {
       
        // Started is set by StartGame and ContinueGame; before that the clock does not advance.
        if (!Started) return;
        SecondUpdate();
    }

    
    void SecondUpdate()
    {
        // Frame-by-frame trace: at 0.992 s a 0.016 s frame gives 1.008, _second becomes 1 and
        // exceeds 0, so "00:01" is shown once. The saved best time is overwritten only while this
        // run is beyond it.
        _secondFloat += Time.deltaTime;
        _second = (int)_secondFloat;
        if (_second > _previousSecond)
        {
            _previousSecond = _second;
            Timer.text = SecondsToMinutesString(_previousSecond);
            if(_previousSecond > PlayerPrefs.GetInt("besttime", 0))
            {
                PlayerPrefs.SetInt("besttime", _previousSecond);    
                timeScoreTxt.text = "BEST " + SecondsToMinutesString(_previousSecond);
            }
        }
    }

    /// <summary>
    /// 75 gives 1 minute and 15 seconds, "01:15"; 5 gives "00:05". Values of 100 minutes or more
    /// produce three minute digits.
    /// </summary>
    string SecondsToMinutesString(int s)
    {
        if (s == 0)
            return "00:00";
        int min = s / 60;
        string minute = min > 9 ? min.ToString() : "0" + min;
        int sec = s % 60;
        string second = sec > 9 ? sec + "" : "0" + sec;
        return minute + ":" + second;
    }
    
   


    public void ExplodeScore()
    {
        _explodeCount += 1;
        ExplosionScore.text = _explodeCount.ToString();
    }

    /// <summary>
    /// Each pickup is written straight to PlayerPrefs, so the total survives a scene reload or an
    /// abandoned run.
    /// </summary>
    public void CoinCounter()
    {
        _coinCount = _coinCount + 1;
        CoinCount.text = _coinCount.ToString();
        PlayerPrefs.SetInt(Constants.coin, _coinCount);
    }

    public void TotalScore()
    {
        // _second holds all elapsed seconds, not seconds within a minute. After 95 s and 4
        // explosions, with _minute at 0, the score is 95 + 0 + 4 = 99.
        _totalScore = (_minute * 60) + _second + _explodeCount;
        scoreTest = _totalScore;
        YourScore.text = _totalScore.ToString();
        
        // Only a strictly greater total replaces the stored high score.
        if (_totalScore > PlayerPrefs.GetInt(Constants.HighScore, 0))
        {
            PlayerPrefs.SetInt(Constants.HighScore, _totalScore);
            Highscore.text = _totalScore.ToString();
        }
    }

    public void Next()
    {
        SoundManager.getInstance().ButtonSound();
        _planeIndex = PlayerPrefs.GetInt("_p");
        _planeIndex = _planeIndex + 1;
         // At the last plane the index reaches 10 and nothing changes.
         if(_planeIndex < 10)
        {           
            for (int i = 0; i < 10; i++)
            {
                
                if (i > _planeIndex)
                {
                    Planebuc[i].SetActive(false);
                    
                }
                else if(i < _planeIndex)
                {
                    Planebuc[i].SetActive(false);
                }
                else if (i == _planeIndex)
                {
                    
                    if (_planeIndex == 0)
                    {
                        play.gameObject.SetActive(true);
                        buy.gameObject.SetActive(false);
                        money = 0;
                        prevMoney = money;
                    }
                    else if (PlayerPrefs.GetInt("bool" + i) == 1)
                    {
                        play.gameObject.SetActive(true);
                        buy.gameObject.SetActive(false);
                        // The price rises by 100 per step right, and Previous lowers it by 100 per
                        // step left. Moving from plane 2 (200) to plane 3 shows 300 when that
                        // plane is not bought.
                        money = money + 100;
                        prevMoney = money;
                    }
                    else
                    {
                        play.gameObject.SetActive(false);
                        buy.gameObject.SetActive(true);
                        money = money + 100;
                        prevMoney = money;
                        planeMoney.text = money.ToString();
                    }

                    Planebuc[i].SetActive(true);
                    PlayerPrefs.SetInt("_p", i);
                    // The index and price are saved so Start restores the same plane and price
                    // text.
                    PlayerPrefs.SetInt(Constants.money, prevMoney);
                    if(i < 9)
                    {
                        // The next preview is placed at the current one's position so it appears
                        // in the same spot when selected.
                        Planebuc[i + 1].transform.position = Planebuc[i].transform.position;
                        Right.SetActive(true);
                        Left.SetActive(true);
                    } else
                    {
                        Right.SetActive(false);
                    }
                    
                }
            }
            
        }
        SoundManager.getInstance().CheckSound();
    }

    public void Previous()
    {
        SoundManager.getInstance().ButtonSound();
        _planeIndex = PlayerPrefs.GetInt("_p");
        _planeIndex = _planeIndex - 1;
        if(_planeIndex >= 0)
        {
            for (int i = 9; i >= 0; i--)
            {
                if(i > _planeIndex)
                {
                    Planebuc[i].SetActive(false);
                    
                }
                else if(i < _planeIndex)
                {
                    Planebuc[i].SetActive(false);
                   
                }
                else if (i == _planeIndex)
                {
                    Planebuc[i].SetActive(true);
                   
                    // Returning to plane 0 resets the price to 0, so the running sum restarts from
                    // a known value.
                    if (_planeIndex == 0)
                    {

                        play.gameObject.SetActive(true);
                        buy.gameObject.SetActive(false);
                        money = 0;
                        prevMoney = money;
                    }
                    else if (PlayerPrefs.GetInt("bool" + i) == 1)
                    {
                        play.gameObject.SetActive(true);
                        buy.gameObject.SetActive(false);
                        money = money - 100;
                        prevMoney = money;
                    }
                    else
                    {
                        play.gameObject.SetActive(false);
                        buy.gameObject.SetActive(true);
                        money = money - 100;
                        planeMoney.text = money.ToString();
                        prevMoney = money;
                    }

                    PlayerPrefs.SetInt("_p", i);
                    PlayerPrefs.SetInt(Constants.money, prevMoney);
                    if (_planeIndex >= 1)
                    {

                        // Mirrors Next: the previous preview is moved onto the current position.
                        Planebuc[i - 1].transform.position = Planebuc[i].transform.position;
                        Right.SetActive(true);
                        Left.SetActive(true);
                    } else
                    {
                        Left.SetActive(false);
                    }
                }
            }
        }
        SoundManager.getInstance().CheckSound();
    }

    public void PlaneSelection()
    {
        var buyButton = GameObject.FindGameObjectWithTag("buyBtn");
        var coin = PlayerPrefs.GetInt(Constants.coin);
        if (buyButton.activeInHierarchy)
        {
            // The price is read back from the displayed text written by Start, Next or Previous;
            // int.Parse throws if that text is not an integer.
            int price = int.Parse(planeMoney.text);
            if(coin >= price)
            {
                play.gameObject.SetActive(true);
                buy.gameObject.SetActive(false);
                // Both the stored coins and the in-memory counter are reduced, so later pickups
                // through CoinCounter continue from the new total.
                coin = coin - price;
                _coinCount = _coinCount - price;
                
                CoinCount.text = coin.ToString();
                PlayerPrefs.SetInt(Constants.coin, coin);
                for (int j = 0; j < Planebuc.Length; j++)
                {
                    if (Planebuc[j].activeInHierarchy)
                    {
                        // Marks the currently shown plane as bought; Start, Next and Previous read
                        // this flag.
                        PlayerPrefs.SetInt("bool" + j, 1);
                    }
                }
            } else
            {
                ShowInfoPanel();
            }
            
        }
    }


    public void Share()
    {
        // Builds an Android ACTION_SEND intent with a plain-text subject and store link, then
        // starts it from Unity's current activity. These Java calls only work in an Android
        // player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "CurveLine Game");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=" + Constants.MYAPPPACKAGE);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");


        currentActivity.Call("startActivity", intentObject);
    }


    public void Rate()
    {
        // Opens the store page for the package through the market URI scheme.
        Application.OpenURL("market://details?id=" + Constants.MYAPPPACKAGE);
    }

    public void ShowInfoPanel()
    {
        infoPanel.SetActive(true);
        // A Music value of 0 plays the buy sound; any other value stops it.
        int music = PlayerPrefs.GetInt(Constants.Music);
        if (music == 0)
        {
            buyBtnSnd.Play();
        }
        else
        {
            buyBtnSnd.Stop();
        }
    }

    public void HidePanel()
    {
        infoPanel.GetComponent<Animation>().Play("reversePanel");
        StartCoroutine(DisablePanel());
    }

    private IEnumerator DisablePanel()
    {
        // Waits in scaled time, then hides both the info and settings panels, whichever one was
        // closed.
        yield return new WaitForSeconds(0.3f);
        infoPanel.SetActive(false);
        SettingPanel.SetActive(false);
    }

    public void AdClick()
    {
        AdManager.GetInstance().running = false;
        adShown = true;
        // HandleShowResult receives the outcome when the video closes.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(Constants.REWARDEDVIDEO, options);
        
    }
    
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Only a fully watched video resumes the run; a skipped or failed one reloads the
            // scene and loses it.
            ContinueGame();
            Debug.Log("Video completed - Offer a reward to the player");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            Endgame.SetActive(true);
            ReloadGame();
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            Endgame.SetActive(true);
            ReloadGame();
        }
    }

    public void ContinueGame()
    {
        // Unlike Retry, this keeps the clock and the explosion count, so the run continues from
        // where it ended. It removes coin objects but not those tagged Finish.
        Endgame.SetActive(false);
        startTime = true;
        AdManager.GetInstance().time = 0;
        Timer.gameObject.SetActive(true);
        Started = true;
        Plane.SetActive(true);
        ExplosionScore.text = _explodeCount.ToString();
        Plane.transform.eulerAngles = new Vector3(0, 0, 0);
        EnemyManager.SetActive(true);
        Analog.SetActive(true);
        Pause.SetActive(true);
        Time.timeScale = 1;
        GameObject[] coins = GameObject.FindGameObjectsWithTag(Constants.coinTag);
        foreach (GameObject clone in coins)
        {
            Destroy(clone);
        }
        SoundManager.getInstance().CheckSound();
    }

    public void LeaderBoardHandle()
    {
        try
        {
            // Shows the leaderboard when signed in and otherwise starts sign-in; any exception is
            // logged rather than propagated.
            if (PlayServiceHandler.IsLoggedIn == true)
            {
                PlayServiceHandler.getInstance().showLeaderBoardUI();
            }
            else
            {
                PlayServiceHandler.getInstance().startPlayService();
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    public void About()
    {
        aboutPanel.SetActive(true);
    }
    
    public void CloseAbout()
    {
        aboutPanel.SetActive(false);
    }
    
}
