/*
 * Plays the game through Commands as a player would and checks the results on screen, in
 * PlayerPrefs and in the console. Launch resets the static state first: PlayerPrefs, the sign-in
 * and advert switches and the input axes. It also sends the console to a StringWriter that
 * assertions search for log lines. Scene objects are found by name through Commands.Find. Copies
 * made at run time are told apart from their prefabs by the "(Clone)" suffix that
 * Object.Instantiate adds. Static state is shared by every test, so the assembly attribute turns
 * off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using Scriptes;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the example's scene on fresh prefs and services, then plays typed commands
/// through the example, as a player would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Captures everything the game writes to the console, such as sign-in results, reported scores
    /// and Application.Quit, so that tests can search it.
    /// </summary>
    StringWriter output = new StringWriter();

    /// <summary>
    /// The resets must come before Commands.Launch, because launching reads the prefs and the
    /// sign-in and advert switches. Calling Launch again within one test starts a fresh case.
    /// </summary>
    void Launch(params string[] lines)
    {
        PlayerPrefs.DeleteAll();
        PlayServiceHandler.attempted = false;
        PlayServiceHandler.IsLoggedIn = false;
        Social.signInAllowed = true;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        Input.axes.Clear();
        // Redirected before launching so that launch-time output, such as "Sign-in: signed in", is
        // captured as well.
        Console.SetOut(output);
        Commands.Launch();
        Run(lines);
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    static GameObject Find(string name) => Commands.Find(name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    static string TextOf(string name) => Get<Text>(name).text;

    static bool Shown(string name) => Find(name).activeInHierarchy;

    /// <summary>
    /// Object.Instantiate names each copy after its original plus "(Clone)", so "Missile" with that
    /// suffix matches spawned missiles and never the template.
    /// </summary>
    static GameObject[] Clones(string prefix) =>
        EngineLoop.scene.Where(g => g.name.StartsWith(prefix) && g.name.EndsWith("(Clone)")).ToArray();

    static Vector3 Position(string name) => Find(name).transform.position;

    static GameObject Spawn(GameObject prefab, Vector3 at) => UnityEngine.Object.Instantiate(prefab, at, Quaternion.Euler(0, 0, 0));

    static GameObject Missile => Get<EnemyManagerScript>("EnemyManager").Missiles[0];

    /// <summary>
    /// For example, an expected 270 with the default tolerance accepts any angle from 265 to 275.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 5) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

    /// <summary>
    /// Puts a missile straight onto the player. The extra 2 seconds cover the delay before the end
    /// panel: the crash test shows the panel still hidden 0.1 seconds after impact and shown after
    /// 2 more.
    /// </summary>
    static void Crash()
    {
        Spawn(Missile, Position("Player"));
        Run("wait 2.1");
    }

    [Fact]
    public void LaunchShowsTheMenu()
    {
        Launch();
        Assert.Equal("0", TextOf("HighScoreText"));
        Assert.Equal("100", TextOf("Coins"));
        Assert.True(Shown("Plane0") && Shown("PlayButton") && !Shown("BuyButton") && !Shown("LeftArrow"));
        Assert.Equal("musicOn", Get<Image>("SoundButton").sprite.name);
        Assert.Equal("fixedControl", Get<Image>("ControlButton").sprite.name);
        Assert.Contains("Sign-in: signed in", output.ToString());
    }

    [Fact]
    public void FirstLaunchCoinsAreGivenOnceAndTheSavedPlaneShowsItsPrice()
    {
        // Moves to plane 2, which saves that index, before the relaunch with 7 coins checks that
        // the 100 starting coins are not given again.
        Launch("click GameManager Next", "click GameManager Next");
        PlayerPrefs.SetInt("c", 7);
        Commands.Launch();
        Assert.Equal("7", TextOf("Coins"));
        Assert.True(Shown("Plane2") && !Shown("Plane0") && Shown("BuyButton"));
        Assert.Equal("200", TextOf("PlaneMoney"));
    }

    [Fact]
    public void BrowsingShowsTheNextPlaneWithAClick()
    {
        Launch("click GameManager Next");
        Assert.True(Shown("Plane1") && !Shown("Plane0") && Shown("LeftArrow") && Shown("BuyButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("_p"));
        Assert.Equal("100", TextOf("PlaneMoney"));
        Assert.True(Get<AudioSource>("ClickSound").isPlaying);
    }

    [Fact]
    public void PricesGoUpAndDownByAHundredAndArrowsHideAtTheEnds()
    {
        // Nine Next clicks reach the last plane, which costs 900.
        Launch(Enumerable.Repeat("click GameManager Next", 9).ToArray());
        Assert.Equal("900", TextOf("PlaneMoney"));
        Assert.False(Shown("RightArrow"));
        // If the tenth Next had gone past the end, Previous would land back on the 900 plane, not
        // the 800 one.
        Run("click GameManager Next", "click GameManager Previous");
        Assert.Equal("800", TextOf("PlaneMoney"));
        Run(Enumerable.Repeat("click GameManager Previous", 8).ToArray());
        Assert.True(Shown("Plane0") && Shown("PlayButton") && !Shown("LeftArrow"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Run("click GameManager Next");
        Assert.Equal("100", TextOf("PlaneMoney"));
    }

    [Fact]
    public void BuyingAPlaneSpendsCoinsAndMarksItBought()
    {
        // Plane 1 costs 100, exactly the 100 starting coins, so the balance drops to 0.
        Launch("click GameManager Next", "click GameManager PlaneSelection");
        Assert.Equal("0", TextOf("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("bool1"));
        Assert.True(Shown("PlayButton") && !Shown("BuyButton"));
        Run("click GameManager Next", "click GameManager Previous");
        Assert.True(Shown("Plane1") && Shown("PlayButton"));
        Run("click GameManager Next");
        Assert.Equal("200", TextOf("PlaneMoney"));
        // Two steps back and two forward return to plane 2, whose price of 200 must not have
        // changed while browsing.
        Run("click GameManager Previous", "click GameManager Previous", "click GameManager Next", "click GameManager Next");
        Assert.Equal("200", TextOf("PlaneMoney"));
    }

    [Fact]
    public void TooFewCoinsShowTheInfoPanelUntilItIsClosed()
    {
        // Plane 2 costs 200, more than the 100 coins held, so the purchase fails and the coins
        // stay at 100.
        Launch("click GameManager Next", "click GameManager Next", "click GameManager PlaneSelection");
        Assert.Equal(100, PlayerPrefs.GetInt("c"));
        Assert.True(Shown("InfoPanel") && Get<AudioSource>("BuyFailSound").isPlaying);
        // The panel hides only after a short delay, so 0.35 seconds of game time pass before the
        // check.
        Run("click GameManager HidePanel", "wait 0.35");
        Assert.False(Shown("InfoPanel"));
    }

    [Fact]
    public void PlaneManagerSelectsItsLastPlaneAndUnlockSpendsFiftyOnlyWhenThere()
    {
        // The unlock takes 50 of the 100 coins. With the balance then set to 49, a second unlock
        // must leave it unchanged.
        Launch("click PlaneManager UnlockPlanes");
        Assert.Equal("PlaneB", Get<PlaneManager>("PlaneManager").SelectedPlane.name);
        Assert.Equal(50, PlayerPrefs.GetInt("c"));
        PlayerPrefs.SetInt("c", 49);
        Run("click PlaneManager UnlockPlanes");
        Assert.Equal(49, PlayerPrefs.GetInt("c"));
    }

    [Fact]
    public void StartingARunShowsTheClockAndTheChosenStick()
    {
        Launch("click GameManager StartGame");
        Assert.Equal("00:00", TextOf("Timer"));
        Assert.Equal("BEST 00:00", TextOf("BestTime"));
        Assert.True(Shown("PauseButton") && Shown("FixedJoystick") && !Shown("Joystick") && Shown("EnemyManager"));
        Assert.True(Shown("Play"));
        Run("wait 0.5");
        Assert.False(Shown("Play") || Shown("Logo"));
    }

    [Fact]
    public void TheFixedStickTurnsTheCraftAndTheCameraAndCounterFollow()
    {
        // The drag goes 300 units to the right of the press point and should turn the craft to a
        // heading near 270 degrees. The fixed stick must stay at its press point.
        Launch("click GameManager StartGame", "press FixedJoystick 200 200", "drag FixedJoystick 500 200", "wait 1");
        Near(270, Find("Player").transform.eulerAngles.z);
        Assert.Equal(new Vector3(200, 200, 0), Position("FixedJoystick"));
        var player = Position("Player");
        Assert.Equal(new Vector3(player.x, player.y, -50), Position("Main Camera"));
        Assert.Equal(new Vector3(player.x + 7, player.y + 16, 0), Position("CoinTarget"));
        // After release, an axis input of (0, -1) alone should steer the craft to about 180
        // degrees.
        Run("release FixedJoystick", "axis 0 -1", "wait 1");
        Near(180, Find("Player").transform.eulerAngles.z);
    }

    [Fact]
    public void TheFloatingStickMovesUnderTheFinger()
    {
        // With the floating stick, the knob sits at the press point while the stick base ends up
        // at x 606.
        Launch("click GameManager AnalogSetting", "click GameManager StartGame", "press Joystick 600 300",
            "drag Joystick 900 300", "wait 2");
        Assert.Equal(new Vector3(600, 300, 0), Position("JoystickKnob"));
        Assert.Equal(new Vector3(606, 300, 0), Position("Joystick"));
        Near(270, Find("Player").transform.eulerAngles.z);
    }

    [Fact]
    public void MissilesSpawnEveryThreeSecondsAndHome()
    {
        // The first missile appears by 3.1 seconds, within 35 units of the player.
        Launch("click GameManager StartGame", "wait 3.1");
        var missile = Assert.Single(Clones("Missile"));
        Assert.True((missile.transform.position - Position("Player")).magnitude < 35);
        Run("wait 0.5");
        Vector3 toPlayer = (Position("Player") - missile.transform.position).normalized;
        // For unit vectors, the cross product's length is the sine of the angle between them, so a
        // length under 0.2 means the missile's up axis lies within about 11.5 degrees of the line
        // to its target.
        Assert.True(Vector3.Cross(missile.transform.up, toPlayer).magnitude < 0.2f);
        // With the player inactive, the missile should turn toward the object named Dummy instead.
        Find("Player").SetActive(false);
        Run("wait 1");
        Vector3 toDummy = (Position("Dummy") - missile.transform.position).normalized;
        Assert.True(Vector3.Cross(missile.transform.up, toDummy).magnitude < 0.2f);
    }

    [Fact]
    public void MissilesThatMeetGiveOneCoinAndOneKill()
    {
        Launch("click GameManager StartGame");
        // Two missiles half a unit apart overlap, while a third far away must not take part in the
        // collision.
        var pair = new[] { Spawn(Missile, new Vector3(50, 50, 0)), Spawn(Missile, new Vector3(50, 50.5f, 0)) };
        var newer = Spawn(Missile, new Vector3(-50, -50, 0));
        Run("wait 0.1");
        Assert.Contains(pair, m => m.GetComponent<AudioSource>().isPlaying);
        Assert.False(newer.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("1", TextOf("Kills"));
        Assert.Single(Clones("Coin"));
        Assert.Single(Clones("Fire"));
        Assert.All(pair, m => Assert.False(m.GetComponent<SpriteRenderer>().enabled));
        Run("wait 2.5");
        // Both missiles are gone after 2.5 seconds. The overloaded == makes a destroyed object
        // equal null.
        Assert.All(pair, m => Assert.True(m == null));
    }

    [Fact]
    public void ACollectedCoinCountsAndFliesToTheCounter()
    {
        Launch("click GameManager StartGame");
        // The coin is placed close enough to be collected within 0.3 seconds, raising 100 coins to
        // 101 both on screen and in the "c" pref. The relaunch shows that the pref survives.
        var coin = Spawn(Get<EnemyManagerScript>("EnemyManager").PlusPoint, new Vector3(0, 3, 0));
        Run("wait 0.3");
        Assert.Equal("101", TextOf("Coins"));
        Assert.Equal(101, PlayerPrefs.GetInt("c"));
        Run("wait 1");
        Assert.True(coin == null);
        Commands.Launch();
        Assert.Equal("101", TextOf("Coins"));
    }

    [Fact]
    public void TheClockTicksAndSavesTheBestTime()
    {
        // After 2.1 seconds the clock reads 00:02 and 2 is saved as the best time.
        Launch("click GameManager StartGame", "wait 2.1");
        Assert.Equal("00:02", TextOf("Timer"));
        Assert.Equal("BEST 00:02", TextOf("BestTime"));
        Assert.Equal(2, PlayerPrefs.GetInt("besttime"));
        // A larger saved best, 30, must neither show during the run nor be lowered by it.
        PlayerPrefs.SetInt("besttime", 30);
        Run("wait 1");
        Assert.Equal("BEST 00:02", TextOf("BestTime"));
        Assert.Equal(30, PlayerPrefs.GetInt("besttime"));
    }

    [Theory]
    [InlineData(0, "BEST 00:00")]
    [InlineData(125, "BEST 02:05")]
    [InlineData(6000, "BEST 100:00")]
    public void TheBestTimeReadsAsMinutesAndSeconds(int seconds, string shown)
    {
        Launch();
        PlayerPrefs.SetInt("besttime", seconds);
        Run("click GameManager StartGame");
        Assert.Equal(shown, TextOf("BestTime"));
    }

    [Fact]
    public void ACrashEndsTheRunWithSecondsPlusKills()
    {
        // A 3-second run plus one kill from the colliding pair gives a score of 3 + 1 = 4.
        Launch("click GameManager StartGame", "wait 3");
        Spawn(Missile, new Vector3(50, 50, 0));
        Spawn(Missile, new Vector3(50, 50.5f, 0));
        Spawn(Missile, Position("Player"));
        Run("wait 0.1");
        Assert.False(Shown("Player"));
        Assert.True(Find("Player").GetComponent<AudioSource>().isPlaying);
        Assert.False(Shown("EndPanel"));
        Run("wait 2");
        Assert.True(Shown("EndPanel") && Shown("RetryArea") && !Shown("PauseButton") && !Shown("EnemyManager"));
        Assert.Equal("4", TextOf("YourScore"));
        Assert.Equal("4", TextOf("EndHighScore"));
        Assert.Equal(4, PlayerPrefs.GetInt("HighScore"));
        Assert.Contains("Score 4 reported to YOUR_LEADERBOARD_ID", output.ToString());
        var missiles = Clones("Missile").Length;
        Run("wait 4");
        // Once the run has ended, no new missiles appear: the clone count must not grow over 4
        // more seconds.
        Assert.True(Clones("Missile").Length <= missiles);
        Run("click GameManager Retry");
        Assert.Equal("00:00", TextOf("Timer"));
    }

    [Fact]
    public void AScoreBelowTheHighScoreLeavesIt()
    {
        Launch();
        // A run that cannot reach 50 leaves the high score at 50, and 50 is the score that gets
        // reported.
        PlayerPrefs.SetInt("HighScore", 50);
        Run("click GameManager StartGame", "wait 1");
        Crash();
        Assert.Equal("50", TextOf("EndHighScore"));
        Assert.Equal(50, PlayerPrefs.GetInt(Constants.HighScore));
        Assert.Contains("Score 50 reported to YOUR_LEADERBOARD_ID", output.ToString());
    }

    [Fact]
    public void PauseFreezesTheRunAndResumeBringsTheChosenStick()
    {
        // The pause comes at 1.1 seconds, so the timer should stay at 00:01 and the player should
        // not move while time is frozen.
        Launch("click GameManager StartGame", "wait 1.1", "click GameManager PauseGame");
        var player = Position("Player");
        Run("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel") && !Shown("Analog"));
        Assert.Equal("00:01", TextOf("Timer"));
        Assert.Equal(player, Position("Player"));
        // The stick choice is changed during the pause to show that resuming reads it again.
        PlayerPrefs.SetInt("_al", 1);
        Run("click GameManager UnpauseGame", "wait 1");
        Assert.Equal("00:02", TextOf("Timer"));
        Assert.True(Shown("Joystick") && !Shown("FixedJoystick") && !Shown("PausePanel"));
    }

    /// <summary>
    /// Starts a one-second run, gets one kill from the colliding pair, sets AdManager.time to 21
    /// and then crashes. Each case in NoOfferWithoutAnAdOrTimeOrScore removes one of these
    /// conditions.
    /// </summary>
    void CrashWhenTheOfferIsDue()
    {
        Run("click GameManager StartGame", "wait 1");
        Spawn(Missile, new Vector3(50, 50, 0));
        Spawn(Missile, new Vector3(50, 50.5f, 0));
        Get<AdManager>("AdManager").time = 21;
        Crash();
    }

    [Fact]
    public void AFinishedVideoContinuesTheRunWithItsTimeAndKills()
    {
        Launch();
        CrashWhenTheOfferIsDue();
        Assert.True(Shown("AdsArea") && !Shown("RetryArea"));
        var game = Get<GameManager>("GameManager");
        Run("click GameManager AdClick", "wait 1");
        Assert.True(Shown("Player") && !Shown("EndPanel") && Shown("EnemyManager"));
        // One second before the crash plus one after the video gives 00:02, and the one kill is
        // kept.
        Assert.Equal("00:02", TextOf("Timer"));
        Assert.Equal("1", TextOf("Kills"));
        // The same GameManager instance shows the run went on without rebuilding the scene.
        Assert.Same(game, Get<GameManager>("GameManager"));
        Get<AdManager>("AdManager").time = 21;
        // A second crash in the same run, even with the time set again, offers Retry rather than
        // another video.
        Crash();
        Assert.True(Shown("RetryArea") && !Shown("AdsArea"));
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void ASkippedOrFailedVideoReloads(ShowResult result)
    {
        Launch();
        CrashWhenTheOfferIsDue();
        var game = Get<GameManager>("GameManager");
        Advertisement.result = result;
        Run("click GameManager AdClick");
        // A new GameManager instance shows that the scene was rebuilt.
        Assert.NotSame(game, Get<GameManager>("GameManager"));
        Assert.True(Shown("PlayButton") && !Shown("EndPanel"));
    }

    [Fact]
    public void TheOfferBarDrainsAndReloads()
    {
        Launch();
        CrashWhenTheOfferIsDue();
        var game = Get<GameManager>("GameManager");
        Run("wait 2");
        // After 2 seconds the offer bar has drained to between half and 0.7 full. After 4 more
        // seconds the scene is rebuilt.
        Assert.InRange(Get<Image>("AdBar").fillAmount, 0.5f, 0.7f);
        Run("wait 4");
        Assert.NotSame(game, Get<GameManager>("GameManager"));
    }

    [Fact]
    public void NoOfferWithoutAnAdOrTimeOrScore()
    {
        Launch("click GameManager StartGame", "wait 1");
        Crash();
        Assert.True(Shown("RetryArea") && !Shown("AdsArea"));
        Launch();
        PlayerPrefs.SetInt("HighScore", 100);
        CrashWhenTheOfferIsDue();
        Assert.True(Shown("RetryArea") && !Shown("AdsArea"));
        Launch();
        Advertisement.ready = false;
        CrashWhenTheOfferIsDue();
        Assert.True(Shown("RetryArea") && !Shown("AdsArea"));
    }

    [Fact]
    public void ReloadingBuildsTheMenuAgainAndKeepsThePrefs()
    {
        Launch("click GameManager Next", "click GameManager PlaneSelection", "click GameManager StartGame", "wait 1");
        var player = Find("Player");
        // The wait lets the scene be rebuilt. The old player then equals null, and the bought
        // plane and spent coins remain.
        Run("click GameManager ReloadGame", "wait 0.1");
        Assert.True(player == null);
        Assert.True(Shown("Plane1") && Shown("PlayButton") && Shown("Logo"));
        Assert.Equal("0", TextOf("Coins"));
    }

    [Fact]
    public void TheMusicButtonTogglesThePrefSpriteAndMusic()
    {
        Launch("click SoundManager SoundHandle");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal("musicOff", Get<Image>("SoundButton").sprite.name);
        Assert.False(Shown("BackgroundMusic"));
        Run("click GameManager Next");
        // With the music off, the click sound does not play either.
        Assert.False(Get<AudioSource>("ClickSound").isPlaying);
        // A stored value of 2 shows as music off. The next toggle from it writes 0.
        PlayerPrefs.SetInt("Music", 2);
        Run("click SoundManager CheckSound");
        Assert.Equal("musicOff", Get<Image>("SoundButton").sprite.name);
        Assert.False(Shown("BackgroundMusic"));
        Run("click SoundManager SoundHandle");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("musicOn", Get<Image>("SoundButton").sprite.name);
        Assert.True(Shown("BackgroundMusic"));
    }

    [Fact]
    public void TheControlButtonTogglesBetweenFixedAndHover()
    {
        Launch("click GameManager AnalogSetting");
        Assert.Equal(1, PlayerPrefs.GetInt("_al"));
        Assert.Equal("hoverControl", Get<Image>("ControlButton").sprite.name);
        Run("click GameManager AnalogSetting");
        Assert.Equal(0, PlayerPrefs.GetInt("_al"));
        // Unlike 0 and 1, a stored 2 is left as it is by the toggle, and the button shows the
        // fixed control.
        PlayerPrefs.SetInt("_al", 2);
        Run("click GameManager AnalogSetting");
        Assert.Equal(2, PlayerPrefs.GetInt("_al"));
        Assert.Equal("fixedControl", Get<Image>("ControlButton").sprite.name);
    }

    [Fact]
    public void SettingsAndAboutPanelsOpenAndClose()
    {
        Launch("click GameManager Setting", "click GameManager About");
        Assert.True(Shown("SettingPanel") && Shown("AboutPanel"));
        // The About panel closes at once, while the settings panel takes 0.35 seconds to hide.
        Run("click GameManager CloseAbout", "click GameManager SettingExit");
        Assert.False(Shown("AboutPanel"));
        Assert.True(Shown("SettingPanel"));
        Run("wait 0.35");
        Assert.False(Shown("SettingPanel"));
    }

    [Fact]
    public void SignedInTheBoardsShowSignedOutSignInIsTried()
    {
        Launch("click PlayServiceHandler addCoinsToLeaderBoard coins 120",
            "click PlayServiceHandler UnlockAchievements firstFlight",
            "click PlayServiceHandler IncrementAchievements tenRuns 3",
            "click GameManager LeaderBoardHandle", "click PlayServiceHandler showAchievementsUI");
        Assert.Contains("coins: 120", output.ToString());
        Assert.Contains("firstFlight: 100%", output.ToString());
        Assert.Contains("tenRuns: 3 steps", output.ToString());
        Social.signInAllowed = false;
        Run("click PlayServiceHandler signIn");
        Assert.False(PlayServiceHandler.IsLoggedIn);
        Run("click GameManager LeaderBoardHandle");
        // One refusal comes from the direct signIn and one from LeaderBoardHandle trying again.
        // The boards are listed only by the earlier, signed-in click.
        Assert.Equal(2, output.ToString().Split("Sign-in: refused").Length - 1);
        Assert.Single(output.ToString().Split("Leaderboards:").Skip(1));
    }

    [Fact]
    public void ShareSendsTheIntentAndRateOpensTheStore()
    {
        Launch("click GameManager Share", "click GameManager Rate");
        var shown = output.ToString();
        Assert.Contains("startActivity: android.content.Intent setAction(android.content.Intent.ACTION_SEND) setType(text/plain)", shown);
        Assert.Contains("EXTRA_TEXT, https://play.google.com/store/apps/details?id=" + Constants.MYAPPPACKAGE, shown);
        Assert.Contains("OpenURL market://details?id=" + Constants.MYAPPPACKAGE, shown);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Console.SetIn(new StringReader("click ApplicationManager Quit\nclick GameManager Setting\n"));
        Console.SetOut(output);
        Program.Main();
        Assert.Contains("Application.Quit", output.ToString());
        // Nothing may show that the line after the quit command was run.
        Assert.DoesNotContain("GameManager Setting", output.ToString());
    }

    [Fact]
    public void FlyingAcrossTheLinesMovesTheFrontAndBackLayers()
    {
        // At 2 seconds, front layer tile 6 is at y 60 and back layer tile 6 at y −30. At 3.5
        // seconds, the back tile has reached 60 and the middle tile is at −30.
        Launch("click GameManager StartGame", "wait 2");
        Assert.Equal(60, Position("BackgroundTile6").y);
        Assert.Equal(-30, Position("BackBackgroundTile6").y);
        Run("wait 1.5");
        Assert.Equal(60, Position("BackBackgroundTile6").y);
        Assert.Equal(-30, Position("MidBackgroundTile6").y);
    }

    [Theory]
    [InlineData("Background")]
    [InlineData("MidBackground")]
    [InlineData("BackBackground")]
    public void EachLayerRotatesItsRowsAndColumns(string layer)
    {
        Launch("click " + layer + " AddUp", "click " + layer + " AddUp");
        Assert.Equal(new Vector3(-30, 90, 0), Position(layer + "Tile3"));
        Run("click " + layer + " AddDown");
        Assert.Equal(new Vector3(-30, 0, 0), Position(layer + "Tile3"));
        Run("click " + layer + " AddRight", "click " + layer + " AddRight");
        Assert.Equal(new Vector3(90, 0, 0), Position(layer + "Tile4"));
        Run("click " + layer + " AddLeft");
        Assert.Equal(new Vector3(0, 0, 0), Position(layer + "Tile4"));
    }

    [Theory]
    [InlineData("", "Background")]
    [InlineData("B_", "BackBackground")]
    public void OnlyOppositeSidesOfASetShiftALayer(string prefix, string layer)
    {
        Launch();
        var craft = Get<TestSpriteController>("Player");
        // The trigger message goes straight to the craft's controller, bypassing physics, so each
        // crossing counts exactly once. The prefix "B_" picks the back layer's lines.
        void Enter(string side) => EngineLoop.Send(craft, "OnTriggerEnter2D", Get<Collider2D>(prefix + side + "Line"));
        Enter("top");
        Enter("top");
        Enter("left");
        Enter("left");
        Assert.Equal(new Vector3(-30, 30, 0), Position(layer + "Tile0"));
        Enter("bottom");
        Enter("right");
        Assert.Equal(new Vector3(60, -60, 0), Position(layer + "Tile0"));
    }

    [Fact]
    public void TheCubeTakesColourChannelsAndARandomColourOnATap()
    {
        Launch("click Cube SetRed 0.5", "click Cube SetGreen 0.25", "click Cube SetBlue 0");
        Assert.Equal(new Color(0.5f, 0.25f, 0, 1), Get<Renderer>("Cube").material.color);
        Run("tap Cube");
        Assert.NotEqual(new Color(0.5f, 0.25f, 0, 1), Get<Renderer>("Cube").material.color);
        Assert.Equal(1, Get<Renderer>("Cube").material.color.a);
        var lamp = new GameObject("Lamp");
        lamp.AddComponent<Light>();
        // A Light starts white, so setting green to 0.5 on it gives (1, 0.5, 1, 1).
        lamp.AddComponent<ChangeColor>().SetGreen(0.5f);
        Assert.Equal(new Color(1, 0.5f, 1, 1), lamp.GetComponent<Light>().color);
    }

    [Fact]
    public void TheTogglerFlipsItsOwnActiveFlag()
    {
        Launch("click Toggler ToggleActive");
        Assert.False(Shown("Toggler"));
        Run("click Toggler ToggleActive");
        Assert.True(Shown("Toggler"));
    }

    [Fact]
    public void TheEndTimerImageRisesFiveUnitsASecond()
    {
        Launch();
        var start = Position("EndTimer").y;
        Run("wait 2");
        // 2 seconds at 5 units a second is a rise of 10, within 0.2.
        Near(10, Position("EndTimer").y - start, 0.2f);
    }

    [Fact]
    public void TheScoreClockShowsMinutesAndSecondsAndKeepsTheHighScore()
    {
        Launch();
        var score = Get<ScoreManager>("ScoreManager");
        // 3660 calls read as 1:01, which matches 60 calls counting as one second (3660 / 60 = 61
        // seconds).
        for (var frame = 0; frame < 3660; frame++) score.SecondUpdate();
        Assert.Equal("1:01", TextOf("ScoreTimer"));
        Assert.Equal("1", TextOf("ScoreText"));
        Assert.Equal(60, PlayerPrefs.GetInt("HighScore"));
        // The saved high score appears in ScoreHigh only after a frame runs.
        Run("wait 0.1");
        Assert.Equal("60", TextOf("ScoreHigh"));
    }
}
