/*
 * Builds the whole scene in code: a GameManager wired to its texts, panels and buttons, two
 * joysticks, an inactive enemy manager holding missile, fire and coin prefabs, the player plane
 * with its body and control script, then camera, sound, ads, three tiled background layers and
 * tagged trigger lines. Every object goes through New, which names, tags, positions, parents and
 * sets the active flag, while the typed helpers add one component and hand it back for wiring.
 * Objects are made before the fields that point at them, so Endgame, the sticks and EnemyManager
 * exist before the player script and the ad manager receive them.
 */
using System.Linq;
using Scriptes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the game's scene from the scripts of src/, wired as their fields, tags
/// and object names require. Art is a blank placeholder: sprites that only have a name.
/// </summary>
public static class GameScene
{
    public static void Build(string sceneName)
    {
        var game = New<GameManager>(Constants.GameManager);
        game.timePanel = New("TimePanel", active: false);
        game.timeScoreTxt = New<Text>("BestTime", game.timePanel);
        // Timer starts hidden twice over: it is inactive itself and a child of the inactive
        // TimePanel, so both must be switched on before its activeInHierarchy turns true.
        game.Timer = New<Text>("Timer", game.timePanel, active: false);
        game.Score = New<Text>("Score", game.timePanel);
        game.ExplosionScore = New<Text>("Kills", game.timePanel);
        game.highScoreImg = New<Image>("HighScoreImage");
        game.highScoreImg.sprite = Art("trophy");
        game.highScoreTxt = New<Text>("HighScoreText");
        game.CoinCount = New<Text>("Coins");
        game.Gamelogo = New("Logo");
        game.logoAnimation = game.Gamelogo.AddComponent<Animation>();
        game.Play = New("Play");
        game.playAnimation = game.Play.AddComponent<Animation>();
        game.play = NewButton("PlayButton", game.Play);
        game.buy = NewButton("BuyButton", game.Play, "buyBtn");
        game.planeMoney = New<Text>("PlaneMoney", game.buy.gameObject);
        game.buyBtnSnd = New<AudioSource>("BuyFailSound");
        game.Right = NewButton("RightArrow").gameObject;
        game.Left = NewButton("LeftArrow").gameObject;
        // Ten renderers, Plane0 to Plane9, all at (0, -5), since the typed New keeps x at 0.
        game.Planebuc = Enumerable.Range(0, 10).Select(i => New<SpriteRenderer>("Plane" + i, y: -5).gameObject).ToArray();
        game.hoverCtrl = Art("hoverControl");
        game.fixedCtrl = Art("fixedControl");
        game.controlBtn = NewButton("ControlButton");
        game.infoPanel = New("InfoPanel", active: false);
        game.reverseInfo = game.infoPanel.AddComponent<Animation>();
        New<Text>("InfoText", game.infoPanel).text = "Not enough coins";
        game.SettingPanel = New("SettingPanel", active: false);
        game.SettingPanel.AddComponent<Animator>();
        game.aboutPanel = New("AboutPanel", active: false);
        game.Pause = NewButton("PauseButton", active: false).gameObject;
        game.Pausedgame = New("PausePanel", active: false);
        game.Endgame = New("EndPanel", active: false);
        game.YourScore = New<Text>("YourScore", game.Endgame);
        game.Highscore = New<Text>("EndHighScore", game.Endgame);

        game.Analog = New("Analog", active: false);
        // Both sticks sit at y 200, the fixed one at x 200 and the floating one at x 800, and each
        // starts inactive under the inactive Analog. AnalogArr keeps index 0 for the fixed stick
        // and 1 for the floating one.
        var fixedStick = Stick<JoystickFixed>("FixedJoystick", game.Analog, 200);
        var floatingStick = Stick<Joystick>("Joystick", game.Analog, 800);
        game.AnalogArr = new[] { fixedStick.gameObject, floatingStick.gameObject };

        // Inactive, so EngineLoop sends its script no Awake or Update until something activates
        // it.
        var enemies = New<EnemyManagerScript>("EnemyManager", active: false);
        game.EnemyManager = enemies.gameObject;
        var blast = new AudioClip { name = "blast" };
        // Missile1 to Missile3, all sharing the one blast clip.
        enemies.Missiles = Enumerable.Range(1, 3).Select(i => Missile("Missile" + i, blast)).ToArray();
        enemies.Fire = Prefab("Fire", "Untagged");
        enemies.PlusPoint = Prefab("Coin", Constants.coinTag);
        // The coin prefab's trigger box is 2 by 2, the same size as the player's collider below.
        var coinArea = enemies.PlusPoint.AddComponent<BoxCollider2D>();
        coinArea.isTrigger = true;
        coinArea.size = new Vector2(2, 2);
        enemies.PlusPoint.AddComponent<AudioSource>();
        enemies.PlusPoint.AddComponent<Coin>();

        var player = New(Constants.Player, tag: Constants.Player);
        game.Plane = player;
        var body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        player.AddComponent<SpriteRenderer>();
        var pilot = player.AddComponent<PlayerScript>();
        pilot.rotateSpeed = 200;
        pilot.joystick = floatingStick;
        pilot.joystickfixed = fixedStick;
        pilot.endScreen = game.Endgame;
        pilot.enemyManager = game.EnemyManager;
        pilot.Analog = game.AnalogArr;
        pilot.blastSound = player.AddComponent<AudioSource>();
        player.AddComponent<TestSpriteController>().rb = body;

        // Tagged MainCamera so that Camera.main finds it, and Program hands that camera to pointer
        // events.
        New<Camera>("Main Camera", tag: "MainCamera").gameObject.AddComponent<CameraController>();
        New<CoinCounter>("CoinTarget", tag: "Target");
        New("Dummy", tag: "dummy", y: -100);

        var sound = New<SoundManager>("SoundManager");
        sound.SoundButton = NewButton("SoundButton");
        sound.musicOn = Art("musicOn");
        sound.musicOff = Art("musicOff");
        sound.left = New<AudioSource>("ClickSound");
        sound.bgSound = New("BackgroundMusic");
        // The music starts during the build, before any frame runs.
        sound.bgSound.AddComponent<AudioSource>().Play();

        var ads = New<AdManager>("AdManager");
        ads.retryArea = New("RetryArea", game.Endgame, active: false);
        ads.adsArea = New("AdsArea", game.Endgame, active: false);
        ads.barImg = New<Image>("AdBar", ads.adsArea);
        New<PlayServiceHandler>("PlayServiceHandler");
        New<ApplicationManager>("ApplicationManager");

        var front = New<BackgroundController>("Background");
        front.Childs = Tiles(front.gameObject);
        var middle = New<MidBackgroundController>("MidBackground");
        middle.Childs = Tiles(middle.gameObject);
        var back = New<BackBackgroundController>("BackBackground");
        back.Childs = Tiles(back.gameObject);
        // The craft starts at the origin heading up, so it crosses the bottom lines first.
        TriggerLine("bottom", 0, 10);
        TriggerLine("top", 0, 20);
        TriggerLine("left", -10, 0);
        TriggerLine("right", 10, 0);
        TriggerLine("B_bottom", 0, 30);
        TriggerLine("B_top", 0, 40);
        TriggerLine("B_left", -20, 0);
        TriggerLine("B_right", 20, 0);

        New<ChangeColor>("Cube").gameObject.AddComponent<SpriteRenderer>();
        New<ActiveStateToggler>("Toggler");
        var rising = New("EndTimer", ui: true);
        rising.AddComponent<Image>().sprite = Art("rising");
        rising.AddComponent<EndTimer>();
        var planes = New<PlaneManager>("PlaneManager");
        New("PlaneA", planes.gameObject);
        New("PlaneB", planes.gameObject);
        var score = New<ScoreManager>("ScoreManager");
        score.Timer = New<Text>("ScoreTimer", score.gameObject);
        score.Score = New<Text>("ScoreText", score.gameObject);
        score.Highscore = New<Text>("ScoreHigh", score.gameObject);
    }

    /// <summary>
    /// The steps run in a set order. The tag goes in with the name, and a RectTransform comes first
    /// when ui is set. The position is set in world space before parenting; Unity's parent setter
    /// keeps world position, so x and y stay world coordinates. SetActive comes last, so with
    /// active false the components that callers add afterward land on an inactive object.
    /// </summary>
    static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged",
        float x = 0, float y = 0, bool ui = false)
    {
        var created = new GameObject(name) { tag = tag };
        if (ui) created.AddComponent<RectTransform>();
        created.transform.position = new Vector3(x, y, 0);
        if (parent != null) created.transform.parent = parent.transform;
        created.SetActive(active);
        return created;
    }

    /// <summary>
    /// Only y is forwarded, so every object made this way stands at x 0; the component is added
    /// after the object is named, parented and given its active flag.
    /// </summary>
    static T New<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float y = 0)
        where T : Component, new() => New(name, parent, active, tag, y: y).AddComponent<T>();

    /// <summary>
    /// A sprite with nothing but a name, which Show in Program prints after the word sprite.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The button's Image gets a sprite named after the button, so PlayButton shows the sprite
    /// PlayButton.
    /// </summary>
    static Button NewButton(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var button = New<Button>(name, parent, active, tag);
        button.gameObject.AddComponent<Image>().sprite = Art(name);
        return button;
    }

    static T Stick<T>(string name, GameObject analog, float x) where T : Joystick, new()
    {
        // ui: true is required, because the cast to RectTransform on the next line holds only when
        // New has added one. The stick itself is created inactive.
        var stick = New(name, analog, false, x: x, y: 200, ui: true);
        ((RectTransform)stick.transform).sizeDelta = new Vector2(300, 300);
        stick.AddComponent<Image>().sprite = Art("stickBackground");
        // The knob is created active but stays hidden under the inactive stick, at the same world
        // point (x, 200) as the background.
        New(name + "Knob", stick, x: x, y: 200, ui: true).AddComponent<Image>().sprite = Art("stickKnob");
        // The joystick script is added last, after its background Image and its knob child exist.
        return stick.AddComponent<T>();
    }

    static GameObject Prefab(string name, string tag)
    {
        // MakePrefab takes the object out of EngineLoop's scene right after it is made. From then
        // on it gets no messages, Find cannot reach it and Show does not list it, yet later
        // components are still added to it.
        var prefab = New(name, tag: tag);
        EngineLoop.MakePrefab(prefab);
        prefab.AddComponent<SpriteRenderer>();
        return prefab;
    }

    static GameObject Missile(string name, AudioClip blast)
    {
        // Missiles are prefabs tagged Constants.Finish, each with a body, a collider, a sound
        // source and an EnemyScript that is given the shared clip.
        var missile = Prefab(name, Constants.Finish);
        missile.AddComponent<Rigidbody2D>();
        missile.AddComponent<BoxCollider2D>();
        missile.AddComponent<AudioSource>();
        missile.AddComponent<EnemyScript>().blastSound = blast;
        return missile;
    }

    /// <summary>
    /// Nine tiles, row by row from the top, a third of BgScale (90) apart, so that a row or column
    /// moved across by BgScale lands on the leading edge.
    /// </summary>
    static GameObject[] Tiles(GameObject layer) => Enumerable.Range(0, 9)
        .Select(i => New(layer.name + "Tile" + i, layer, x: (i % 3 - 1) * 30, y: (1 - i / 3) * 30))
        .Select(tile => { tile.AddComponent<SpriteRenderer>(); return tile; })
        .ToArray();

    static void TriggerLine(string tag, float x, float y)
    {
        // The collider's object is named from the tag, so bottom gives bottomLine tagged bottom.
        var line = New<BoxCollider2D>(tag + "Line", tag: tag);
        line.transform.position = new Vector3(x, y, 0);
        line.size = x == 0 ? new Vector2(1000, 0.5f) : new Vector2(0.5f, 1000);
        line.isTrigger = true;
    }
}
