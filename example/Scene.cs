// Builds the game's scene in code, as Unity would load it, and plays it as a player would: the
// start (Program.cs) and the tests use it alike. Art is blank placeholder sprites.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Scene
{
    public const float FrameTime = 1 / 30f;

    public static void Load(string prefsPath)
    {
        // Engine.Reset empties the object and routine lists, so a second Load in the same process,
        // as tests may do, starts with no object of an earlier scene.
        Engine.Reset();
        // What a new process starts with
        GameManager.HasFinishedLoading = false;
        // Static fields outlive Reset, so each is set back here by hand; without that a second
        // Load would inherit flags and counters from the earlier run.
        GameManager.SHOW_ADS = true;
        GameManager.FIRST_VIDEO = 0;
        GameManager.ShowTutorial = true;
        GameOverWindow.adShowCount = 0;
        PlayerPrefs.FilePath = prefsPath;
        // The 480 by 800 portrait screen feeds IngameManager.CalculateResolution: the world width
        // is the camera height times 480/800, and each of the three lanes gets a third of it.
        UnityEngine.Screen.width = 480;
        UnityEngine.Screen.height = 800;

        GameManager game = Add<GameManager>("GameManager");
        game.SplashScreen = Add<SpriteRenderer>("SplashScreen");
        game.SplashScreen.sprite = new Sprite("SplashScreen", 3, 5);
        game.LoadingSplashScreen = new GameObject("LoadingSplashScreen");
        Add<Camera>("MainCamera").transform.position = new Vector3(0, 0, -10);

        IngameManager ingame = Add<IngameManager>("IngameManager");
        PlayerController player = ingame.playerController = Add<PlayerController>("Player");
        player.myAnimator = player.gameObject.AddComponent<Animator>();
        player.myRenderer = player.gameObject.AddComponent<SpriteRenderer>();
        player.transform.position = new Vector3(0, -3);
        // One sprite per CHAR_UNLOCK_KEYS entry, in unlock order; the same array becomes the
        // shop's list, and its first entry is the player's default look.
        Sprite[] characters = CONSTANTS.CHAR_UNLOCK_KEYS.Select(key => new Sprite(key, 1, 1)).ToArray();
        ingame.mC_DefaultSprite = player.myRenderer.sprite = characters[0];
        GameObject obstacle = new GameObject("Obstacle");
        obstacle.AddComponent<BoxCollider2D>();
        // The pool holds one obstacle, and Hit sends that obstacle's BoxCollider2D, so the
        // collider must be added before the pool is set.
        Add<EntityManager>("EntityManager").mA_Pool = new[] { obstacle };
        Add<UI_Manager>("UI_Manager").HUD = new GameObject("HUD");
        SwapAudio audio = Add<SwapAudio>("SwapAudio");
        // SwapAudio.Initialize keys its sources by clip name with Dictionary.Add, so the names
        // must be distinct, and IngameManager.Run plays "Menu" and "Gameplay" by these exact
        // names.
        audio.mA_Music = Clips("Menu", "Gameplay");
        audio.mA_Effects = Clips("Snowball", "Record", "CoinProgress", "Prize");

        Add<INPUT>("INPUT").Offset = new Vector2(50, 50);
        InputManager input = Add<InputManager>("InputManager");
        // The menu's renderer is put on the "UI" layer, which must appear in this list.
        input.SortingLayersID = new List<string> { "Default", "UI" };
        input.EnableSortingLayerCollision = true;

        RateAppManager rate = Add<RateAppManager>("RateAppManager");
        rate.firstPopupTimer = 120;
        rate.laterPopupTimer = 300;
        rate.androidStoreLink = "market://details?id=com.freerunner";
        rate.iOSStoreLink = "itms-apps://itunes.apple.com/app/freerunner";
        rate.rateAppPanel = new GameObject("RateAppPanel");
        // The rate panel starts hidden; Screen prints its line only while the panel is active.
        rate.rateAppPanel.SetActive(false);

        WindowManager windows = Add<WindowManager>("WindowManager");
        PickCharacter_Window shop = windows.AllCharactersWindow = Add<PickCharacter_Window>("SHOP");
        shop.mA_AllCharactersSprites = characters;
        // Indexed by WINDOWSTYPES: SHOP and PICK_CHARACTER both map to the shop, so ShowWindow
        // opens the same object for either, and WindowManager.Initialize initializes it twice.
        windows.Windows = new WindowBase[] { MainMenu(game), Options(), shop, shop, Add<WindowBase>("UNLOCKED"), GameOver() };
    }

    static MainMenuWindow MainMenu(GameManager game)
    {
        MainMenuWindow menu = Add<MainMenuWindow>("MAIN_MENU");
        menu.SplashScreenGO = game.SplashScreen.gameObject;
        menu.LogoTween = ScaleIn(new GameObject("Logo"));
        // The Play button lies on the window's object, so that it hides with the window
        menu.PlayButton = menu.gameObject.AddComponent<SwapButton>();
        menu.PlayButton.myTweener = menu.gameObject.AddComponent<TweenScale>();
        menu.PlayButton.onClick = new EventDelegate(menu, "PlayGame");
        menu.gameObject.AddComponent<SpriteRenderer>().sortingLayerName = "UI";
        // The 2 by 1 box around (0, -1) is the Play button's area, x from -1 to 1 and y from -1.5
        // to -0.5 in world units.
        menu.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        menu.transform.position = new Vector3(0, -1);
        // The first entry scales the menu object, Play button included; the other two slide in
        // from x = -5 to 0 at their own heights.
        menu.ButtonsLeTween = new[] { ScaleIn(menu.gameObject), MoveIn("OptionsButton", -2.5f), MoveIn("CharactersButton", -3.5f) };
        menu.RemoveAdsTween = Add<TweenPosition>("RemoveAdsButton");
        menu.RemoveAdsTween.from = new Vector3(5, 4);
        menu.RemoveAdsTween.to = new Vector3(2, 4);
        return menu;
    }

    static OptionsWindow Options()
    {
        OptionsWindow options = Add<OptionsWindow>("OPTIONS");
        options.BackButtonTween = Add<TweenPosition>("BackButton");
        options.AllButtonsTween = Add<TweenPosition>("OptionsButtons");
        options.BlackBg = Add<TweenColor>("OptionsBackground");
        options.MusicButton = Add<UISprite>("MusicButton");
        options.Music = options.MusicButton.gameObject.AddComponent<UIButton>();
        options.SoundsButton = Add<UISprite>("SoundsButton");
        options.Sound = options.SoundsButton.gameObject.AddComponent<UIButton>();
        return options;
    }

    static GameOverWindow GameOver()
    {
        GameOverWindow over = Add<GameOverWindow>("GAME_OVER");
        over.mC_CharAnimator = Add<Animator>("Character");
        over.mC_CharAnimator.gameObject.AddComponent<SpriteRenderer>();
        over.BLACK_TWEEN = Add<TweenColor>("GameOverBackground");
        over.ScoreLeTween = ScaleIn(new GameObject("ScoreArea"));
        over.mT_CharArea = Add<TweenScale>("CharacterArea");
        over.mT_CharArea.from = new Vector3(1.2f, 1.2f, 1);
        over.mL_Score = Add<UILabel>("Score");
        over.mL_HighScore = Add<UILabel>("Best");
        over.mLabel_CoinsLabel = Add<UILabel>("Coins");
        over.UnlockLabel = Add<UILabel>("UnlockPrice");
        over.NewHighscoreAnimationLeTween = ScaleIn(new GameObject("NewRecord"));
        over.NewCharCollider = Add<BoxCollider>("UnlockButton");
        over.mUI_UnlockButton = over.NewCharCollider.gameObject.AddComponent<UISprite>();
        over.mT_GiftButtonScale = over.NewCharCollider.gameObject.AddComponent<TweenScale>();
        over.NewCharEffectScale = Add<TweenScale>("UnlockEffect");
        over.CoinsScaleTween = ScaleIn(new GameObject("CoinsArea"));
        // These reuse the TweenScale that ScaleIn made, so mT_CoinsTween and
        // CoinsScaleTween.mT_Scale are one component.
        over.mT_CoinsTween = over.CoinsScaleTween.mT_Scale;
        over.mT_CoinsFill = Add<TweenFill>("CoinsBar");
        over.mT_CoinsFill.gameObject.AddComponent<UISprite>();
        // The coins bar runs from (-2, 1) to CoinsBarEnd at (2, 1), so the bar spans 4 world
        // units.
        over.mT_CoinsFill.transform.position = new Vector3(-2, 1);
        over.MaxPosition = new GameObject("CoinsBarEnd").transform;
        over.MaxPosition.position = new Vector3(2, 1);
        over.mT_CoinProgressPosition = Add<TweenPosition>("CoinsProgress");
        over.mC_GiftCollider = Add<BoxCollider>("GiftButton");
        // The gift button starts with its collider off, though its scale-in tween is built on the
        // same object.
        over.mC_GiftCollider.enabled = false;
        over.GiftLeTween = ScaleIn(over.mC_GiftCollider.gameObject);
        over.mT_GiftScale = over.GiftLeTween.mT_Scale;
        over.GiftLeTween2 = ScaleIn(new GameObject("GiftLabel"));
        over.mT_GiftScale2 = over.GiftLeTween2.mT_Scale;
        over.mT_ButtonsTween = new[] { MoveIn("ReplayButton", -2), MoveIn("StoreButton", -3), MoveIn("CharactersPickButton", -4) };
        over.giftType = PROMOTION_TYPE.GIFT;

        // The tween ends the scene wires
        over.ScoreLeTween.mT_Scale.AddOnFinished(new EventDelegate(over, "ScoreBounce"));
        // Each EventDelegate names a method of the window, called on the window when that tween
        // finishes.
        over.CoinsScaleTween.mT_Scale.AddOnFinished(new EventDelegate(over, "EndCoinsScale"));
        over.mT_CoinsFill.AddOnFinished(new EventDelegate(over, "EndCoinsFill"));
        over.mT_GiftScale2.AddOnFinished(new EventDelegate(over, "EndGiftTweens"));
        return over;
    }

    /// <summary>
    /// Every scene object comes from here or from new GameObject, so its name is the one Click and
    /// Screen use.
    /// </summary>
    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static AudioClip[] Clips(params string[] names)
    {
        return names.Select(name => new AudioClip { name = name }).ToArray();
    }

    /// <summary>
    /// With mT_Scale set, LeTweensBase picks the scale and ignores PositionsPoins, so OnEnter
    /// scales up and OnExit reverses it.
    /// </summary>
    static LeTweensBase ScaleIn(GameObject target)
    {
        LeTweensBase tween = target.AddComponent<LeTweensBase>();
        tween.mT_Scale = target.AddComponent<TweenScale>();
        return tween;
    }

    /// <summary>
    /// With no mT_Scale, LeTweensBase.OnEnter copies the two points into the position tween, here
    /// from x = -5 to x = 0 at height y.
    /// </summary>
    static LeTweensBase MoveIn(string name, float y)
    {
        LeTweensBase tween = Add<LeTweensBase>(name);
        tween.mT_Position = tween.gameObject.AddComponent<TweenPosition>();
        tween.PositionsPoins = new[] { new Vector3(-5, y), new Vector3(0, y) };
        // The object starts at the hidden first point, so it stays off to the left until its tween
        // plays.
        tween.transform.position = tween.PositionsPoins[0];
        return tween;
    }

    /// <summary>
    /// Runs the frames of that many seconds
    /// </summary>
    public static void Wait(float seconds)
    {
        // The frame count is rounded, not truncated: 1 second gives 30 steps, and 0.01 seconds
        // gives round(0.3) = 0, so no frame runs.
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            Engine.Step(FrameTime);
    }

    public static void Key(KeyCode key)
    {
        // The key is pressed before the step, so that frame's Update calls can see it.
        Input.PressKey(key);
        Engine.Step(FrameTime);
    }

    /// <summary>
    /// The mouse pressed at one point, moved to the other and released, in screen pixels
    /// </summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        // Three frames: pressed at the start point, still held at the end point, then released
        // there; Program's tap passes the same point twice.
        Input.SetMouse(new Vector3(x1, y1), true);
        Engine.Step(FrameTime);
        Input.SetMouse(new Vector3(x2, y2), true);
        Engine.Step(FrameTime);
        Input.SetMouse(new Vector3(x2, y2), false);
        Engine.Step(FrameTime);
    }

    /// <summary>
    /// A UI button wired to that method is clicked: the object gets the message, as NGUI sends it
    /// </summary>
    public static void Click(string objectName, string methodName)
    {
        (GameObject.Find(objectName) ?? throw new ArgumentException("No object " + objectName)).SendMessage(methodName);
    }

    /// <summary>
    /// The player hits an obstacle: the physics' message
    /// </summary>
    public static void Hit()
    {
        // PlayerController ignores this unless IngameManager is running; otherwise it plays "Dead"
        // and IngameManager.GameOver opens the game over window.
        Singleton<IngameManager>.GetInstance().playerController.gameObject
            .SendMessage("OnTriggerEnter2D", Singleton<EntityManager>.GetInstance().mA_Pool[0].GetComponent<BoxCollider2D>());
    }

    /// <summary>
    /// What the screen shows: the open windows with the text of their labels and the names of their sprites, the run, the rate panel
    /// </summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder();
        // Distinct lists the shop once, though it fills two slots, and only active windows are
        // listed.
        foreach (WindowBase window in Singleton<WindowManager>.GetInstance().Windows.Distinct().Where(w => w.gameObject.activeSelf))
        {
            text.Append(window.gameObject.name);
            // Public fields are read by reflection: a UILabel shows its text and a UISprite its
            // spriteName, while any other field, or an empty text or name, adds nothing.
            foreach (FieldInfo field in window.GetType().GetFields())
            {
                object value = field.GetValue(window);
                string shown = value is UILabel label ? label.text : (value as UISprite)?.spriteName;
                if (!string.IsNullOrEmpty(shown))
                    text.Append(" | " + ((Component)value).gameObject.name + ": " + shown);
            }
            text.AppendLine();
        }
        IngameManager ingame = Singleton<IngameManager>.GetInstance();
        // The HUD is on from IngameManager.Run until GameOver, so the RUN line shows only during a
        // run.
        if (Singleton<UI_Manager>.GetInstance().HUD.activeSelf)
            text.AppendLine("RUN | score: " + ingame.mI_Score + " | lane: " + ingame.playerController.mI_Lane
                            + " | player: " + ingame.playerController.myAnimator.currentState);
        if (Singleton<RateAppManager>.GetInstance().rateAppPanel.activeSelf)
            text.AppendLine("RATE APP | Later | RateApp");
        return text.ToString();
    }
}
