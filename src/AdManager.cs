/*
 * Chooses between an ad panel and a retry panel after a run, and drives a countdown bar on the ad
 * panel that reloads the game when it empties. FixedUpdate adds up play time for CheckADState and
 * drains the bar once CheckADState has set running. The static Show methods play a placement only
 * when the ad service reports it ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Scriptes;


public class AdManager : MonoBehaviour
{
    public GameObject retryArea, adsArea;
    public Image barImg;
    public float fillValue;
    public float time;
    public bool running = false;
    float speed = 20;
    private static AdManager Instance { get; set; }
    
    /// <summary>
    /// Before Start has run, this searches the scene on each call and does not store the result.
    /// </summary>
    public static AdManager GetInstance()
    {
        if (Instance == null)
        {
            return FindObjectOfType<AdManager>();
        }
        return Instance;
    }

    void Start()
    {
        Instance = this;
        time = 0;
        running = false;
    }
    void FixedUpdate()
    {
        if(GameManager.startTime){
            time = time + Time.deltaTime;
        }
        if(adsArea.activeInHierarchy && running){
            // The bar drains at 20 units per second. From a fillValue of 100 the bar starts full,
            // and the reload comes after 5.5 s, once the value passes -10.
            if (fillValue > -10 ){
                fillValue = fillValue - (speed * Time.deltaTime);
                barImg.fillAmount = fillValue / 100;
            }else{
                GameManager.GetInstance().ReloadGame();
            }
        }
        
    }
   public void CheckADState()
    {
        if (Advertisement.IsReady(Constants.NORMALVIDEO))
        {
            running = true;
            // Integer division halves the stored high score, so a high score of 15 needs a score
            // of at least 7.
            if (!GameManager.GetInstance().adShown && (time > 20) && (GameManager.GetInstance().scoreTest >= (PlayerPrefs.GetInt(Constants.HighScore) / 2)))
            {
                adsArea.SetActive(true);
                retryArea.SetActive(false);

            }
            else
            {
                retryArea.SetActive(true);
                adsArea.SetActive(false);
            }

        }
        else
        {
            retryArea.SetActive(true);
            adsArea.SetActive(false);
        }  
    }
    public static void ShowFullPageAd()
    {
        if (Advertisement.IsReady(Constants.NORMALVIDEO))
        {
            Advertisement.Show(Constants.NORMALVIDEO);
        }
    }
    public static void ShowRewardedAd()
    {
        if (Advertisement.IsReady(Constants.REWARDEDVIDEO))
        {
            Advertisement.Show(Constants.REWARDEDVIDEO);
        }
    }
     public static void ShowBannerAd()
    {
        if (Advertisement.IsReady(Constants.BANNER))
        {
            Advertisement.Banner.Show(Constants.BANNER);
        }
    }
}
