/// <summary>
/// Names that the scripts share: PlayerPrefs keys, tags, object names, ad placements and formats.
/// </summary>
public static class Constants
{
    public const string NORMALVIDEO = "video";
    public const string REWARDEDVIDEO = "rewardedVideo";
    public const string BANNER = "banner";
    public const string HighScore = "HighScore";
    public const string Music = "Music";
    public const string coin = "c";
    public const string money = "Money";
    public const string coinTag = "Coin";
    public const string GameOpenOnce = "GameOpenOnce";
    public const string ONCELOGGEDIN = "OnceLoggedIn";
    public const string Finish = "Finish";
    public const string GameManager = "GameManager";
    public const string Player = "Player";
    public const string D2 = "D2";
    public const string MYAPPPACKAGE = "com.example.planegame";
}
