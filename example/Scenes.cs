// The start's scenes, built in code in build order: Intro (the logos) and Main (managers, camera,
// carousel, first platform and the canvas with every screen and popup), each serialized field wired
// as the game's scripts use it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
    /// <summary>A new launch of the game: assets, scenes, then the first scene.</summary>
    public static void Start(string dataPath, int seed = 0)
    {
        Host.Reset(dataPath, seed);
        Assets.Register();
        Host.AddScene("Intro", IntroScene);
        Host.AddScene("Main", MainScene);
        Host.LoadFirstScene();
    }

    /// <summary>
    /// The managers, kept across scene loads; a later copy destroys itself. They start in Intro, so
    /// the saved counts are loaded before Main's menu shows them.
    /// </summary>
    static GameController Managers()
    {
        var gc = Make("GameController");
        var controller = Add<GameController>(gc, ("t_magnet", Add<TimerMagnet>(gc)), ("t_shield", Add<TimerShield>(gc)),
            ("t_modifier", Add<TimerModifier>(gc)), ("t_cShield", Add<TimerConstantShield>(gc)), ("showDebugUI", true));
        var music = Add<AudioSource>(Make("GameManager"));
        Add<GameManager>(music.gameObject, ("source", music));
        return controller;
    }

    static void IntroScene()
    {
        Managers();
        var canvas = Make("IntroCanvas");
        Add<Canvas>(canvas);
        Add<IntroLogoController>(canvas, ("logoImages", new[] { Picture("Logo0", canvas), Picture("Logo1", canvas) }),
            ("imageShowTime", 1f), ("mainSceneName", "Main"));
    }

    static void MainScene()
    {
        var controller = Managers();
        var iap = Add<InAppPurchase>(Make("InAppPurchase"));
        Add<Selector>(Make("Selector"));
        var cc = Add<CC>(Make("CC"));
        Add<EventSystem>(Make("EventSystem"));
        var carousel = Make("Carousel");
        Add<ObjectsMoveView>(carousel);

        var camera = Make("MainCamera", (Transform)null, true, "MainCamera");
        Add<Camera>(camera);
        var sky = Make("Sky");
        Add<MeshRenderer>(sky);
        Add<CameraFollowPlayer>(camera, ("fogPivot", Make("FogPivot").transform), ("backGroundPlane", Add<uvScroll>(sky)));
        var screenshotCamera = Add<Camera>(Make("ScreenshotCamera", (Transform)null, false));

        Object.Instantiate(Assets.Platform0, Vector3.zero, Quaternion.identity);
        var destroyer = Make("GroundDestroyer");
        Trigger(destroyer);
        Add<DestroyerTiledGrounds>(destroyer);

        Add<UI>(Make("UI"), ("inAppPurchase", iap));
        Add<Twitter>(Make("Twitter"));
        Add<CreateLocalnotifi>(Make("CreateLocalnotifi"));

        Canvas(controller, cc, carousel, screenshotCamera);
    }

    static void Canvas(GameController controller, CC cc, GameObject carousel, Camera screenshotCamera)
    {
        var root = Make("Canvas");
        var canvas = Add<Canvas>(root);

        // the menu
        var menu = Make("MenuUI", root, false);
        Add<ShopMoneyBarController>(Make("MenuMoneyBar", menu), ("moneyCountText", Label("MenuCoins", menu)), ("keyCounText", Label("MenuKeys", menu)));
        var charName = Label("CharName", menu);
        var shieldCount = Add<CountButton>(Make("ShieldCount", menu), ("text", Label("ShieldCountText", menu)));
        var best = Add<CountButton>(Make("BestDistance", menu), ("text", Label("BestDistanceText", menu)));
        var goText = Label("GoText", Make("GoButton", menu), "GO");
        var slots = new List<SelectionAreaElement>();
        var selection = Make("SelectionArea", menu);
        for (int i = 0; i < Assets.Characters.Length; i++)
        {
            var slot = new SelectionAreaElement();
            Set(slot, "targetImage", Picture("Slot" + i, selection));
            Set(slot, "baseSprite", Sprite("slot"));
            Set(slot, "overrideSprite", Sprite("slot_selected"));
            slots.Add(slot);
        }
        Add<SelectionAreaUI>(selection, ("elements", slots.ToArray()));
        var loadingBar = Make("LoadingBar", menu);
        for (int i = 0; i < 5; i++) Picture("Dot" + i, loadingBar);
        Add<LoadingBar>(loadingBar, ("enableSprite", Sprite("dot_on")), ("disableSprite", Sprite("dot_off"))).LoadChildImages();

        // the run
        var game = Make("GameUI", root, false);
        var distance = Label("Distance", game);
        var coins = Label("Coins", game);
        Add<ShieldViewInfo>(Make("ShieldsLeft", game), ("text", Label("ShieldsLeftText", game)));
        var shieldBar = StatusBar("ShieldBar", game);
        var magnetBar = StatusBar("MagnetBar", game);
        var modifierBar = StatusBar("ModifierBar", game);
        Label("TutorialHint", Make("TutorialUI", game), "Swipe!");

        // pause: its first child is the pause panel
        var pause = Make("PauseUI", root, false);
        var pausePanel = Make("PausePanel", pause);
        var countdown = Make("Countdown", pause, false);
        Add<CoundownController>(countdown, ("text", Label("CountdownText", countdown)), ("panel", Picture("CountdownPanel", countdown)));
        var pauseSettings = Settings("PauseSettings", pause, false);
        Add<MissionController>(pause, ("missionTitleText", Label("PauseMissionTitle", pausePanel)),
            ("missionTaskText", Label("PauseMissionTask", pausePanel)), ("missionProgressText", Label("PauseMissionProgress", pausePanel)),
            ("prizeText", Label("PauseMissionPrize", pausePanel)), ("coundownController", countdown.GetComponent<CoundownController>()),
            ("pauseSettings", pauseSettings));

        var settings = Settings("SettingsUI", root, false).gameObject;
        var missions = Make("MissionsUI", root, false);
        Add<MissionController>(missions, ("missionTitleText", Label("MissionTitle", missions)),
            ("missionTaskText", Label("MissionTask", missions)), ("missionProgressText", Label("MissionProgress", missions)),
            ("prizeText", Label("MissionPrize", missions)));

        // the case view, shown over the shop and the game-over popup
        var caseObject = Make("CaseView", root);
        var casePanel = Make("CaseViewPanel", caseObject, false);
        var suitecase = Add<Suitecase>(caseObject, ("amount_jackpot", 10000), ("amount_hp", 5), ("amount_shield", 5));
        var caseView = Add<CaseViewController>(caseObject, ("view", casePanel), ("prizeText", Label("CasePrize", casePanel)),
            ("suitecase", suitecase));
        Set(controller, "caseViewController", caseView);

        var shop = Shop(root, caseView);
        var customize = Customize(root, out var clothGroups);

        var gameOver = Make("GameOverPopup", root);
        var gameOverPopup = Add<GameOverPopupController>(gameOver, ("description", Label("GameOverCoins", gameOver)),
            ("distance", Label("GameOverDistance", gameOver)), ("watchAdButton", Make("WatchAdButton", gameOver)));
        var saveMe = Make("SaveMePopup", root);
        var saveMePopup = Add<SaveMePopupController>(saveMe, ("statusBarElapseTime", 5f), ("statusBar", StatusBar("SaveMeBar", saveMe)),
            ("lifesCntText", Label("SaveMeKeys", saveMe)), ("gameOverPopupController", gameOverPopup));

        var share = Make("SharePopup", root);
        var sharePopup = Add<SharePopupController>(share, ("gui", Resources.Load<Texture2D>("GUI/photo_frame_5")),
            ("preview", Picture("SharePreview", share)), ("rawPreview", Add<RawImage>(Make("SharePreview2", share))),
            ("vkWrapper", Add<ControllerNew>(Make("VK", share))));
        var rate = Make("RateNotification", root);
        var daily = Make("DailyBonusPopup", root, false);
        Add<DailyBonusPopupController>(daily, ("amountText", Label("DailyBonusAmount", daily)));
        var notification = Make("MissionNotification", root);
        Add<MissionNotification>(notification, ("animator", Add<Animator>(notification)), ("prizeText", Label("MissionNotificationPrize", notification)));
        var arrow = Make("BackArrow", root, false);
        var block = Picture("BlockPanel", root);

        Add<NetworkTime>(Make("NetworkTime"), ("dailyBonusUI", daily.GetComponent<DailyBonusPopupController>()));

        Add<CanvasUI>(root, ("cc", cc), ("omv", carousel), ("canvas", canvas), ("charNameText", charName), ("distanceText", distance),
            ("coinsText", coins), ("notificationUI", rate), ("screenShotCamera", screenshotCamera),
            ("gameStateUIGroups", new List<GameStateUIObject>
            {
                StateUI(GameState.LaunchState, menu), StateUI(GameState.GameState, game), StateUI(GameState.Pause, pause),
                StateUI(GameState.Settings, settings), StateUI(GameState.Missions, missions),
                StateUI(GameState.ShoppingState, shop), StateUI(GameState.CustomizationCharacterState, customize),
            }),
            ("clothGroupUI", clothGroups), ("shopGroupUI", shop.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.name.EndsWith("Group")).ToList()),
            ("shieldController", shieldBar), ("magnetController", magnetBar), ("modiferController", modifierBar),
            ("saveMePopupController", saveMePopup), ("gameOverPopupController", gameOverPopup),
            ("exitGamePopupController", Add<ExitGamePopupController>(Make("ExitPopup", root))), ("sharePopupController", sharePopup),
            ("shieldCountButton", shieldCount), ("maxDistance", best),
            ("prizesPopupController", Add<PrizesPopupController>(Make("PrizesPopup", root))), ("caseViewController", caseView),
            ("blockPanel", block), ("launchStateUI", menu), ("shopStateUI", shop), ("missionNotification", notification.GetComponent<MissionNotification>()),
            ("arrowObject", arrow), ("loadingBar", loadingBar.GetComponent<LoadingBar>()), ("goButtonText", goText));
    }

    static StatusBarController StatusBar(string name, GameObject parent)
    {
        var bar = Make(name, parent, false);
        var gradient = new Gradient { colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0) }, times = new[] { 0f, 1f } };
        return Add<StatusBarController>(bar, ("statusBar", Picture(name + "Fill", bar)), ("barColor", gradient));
    }

    static SettingsController Settings(string name, GameObject parent, bool active)
    {
        var settings = Make(name, parent, active);
        return Add<SettingsController>(settings, ("musicOnSprite", Sprite("music_on")), ("musicOffSprite", Sprite("music_off")),
            ("soundsOnSprite", Sprite("sounds_on")), ("soundsOffSprite", Sprite("sounds_off")),
            ("musicImage", Picture(name + "Music", settings)), ("soundImage", Picture(name + "Sounds", settings)));
    }

    static NeedMoreStarsPopupInCustomizationController NeedMoreStars(string name, GameObject parent)
    {
        var popup = Make(name, parent, false);
        return Add<NeedMoreStarsPopupInCustomizationController>(popup, ("shopItemText", Label(name + "Item", popup)),
            ("buttonText", Label(name + "Price", popup, "Buy")),
            ("itemsImages", new[] { Sprite("heap"), Sprite("armful"), Sprite("bag") }), ("itemImage", Picture(name + "Image", popup)));
    }

    static GameObject Shop(GameObject root, CaseViewController caseView)
    {
        var shop = Make("ShopUI", root, false);
        var popup = NeedMoreStars("ShopNeedMoreStarsPopup", shop);
        Add<ShopMoneyBarController>(Make("MoneyBar", shop), ("moneyCountText", Label("ShopCoins", shop)), ("keyCounText", Label("ShopKeys", shop)));

        var tabs = Make("ShopTabs", shop);
        // The last tab is the one selected first.
        var tabImages = new[] { "case", "store", "upgrades" }.Select(t => Picture(t + "Tab", tabs)).ToArray();
        Add<ShopButtonSlibController>(tabs, ("buttons", tabImages), ("backGround", Make("TabsBackground", tabs).transform),
            ("selectedColor", new Color(1, 1, 1)), ("deselectedColor", new Color(0.5f, 0.5f, 0.5f)), ("firstSlib", tabImages[2].transform));

        var upgrades = Make("upgradesGroup", shop);
        var bars = new[] { "Shield", "Magnet", "Modifier" }.Select(n =>
        {
            var bar = Make(n + "Progress", upgrades);
            for (int i = 0; i < 6; i++) Picture(n + "Segment" + i, bar, false);
            return Add<SegmentProgressBarController>(bar);
        }).ToArray();
        Add<ShopUpgradesController>(upgrades, ("shieldProgressController", bars[0]), ("magnetProgressController", bars[1]),
            ("modiferProgressController", bars[2]), ("shieldButtonText", Label("ShieldPrice", upgrades)),
            ("magnetButtonText", Label("MagnetPrice", upgrades)), ("modiferButtonText", Label("ModifierPrice", upgrades)),
            ("shieldDescription", Label("ShieldDescription", upgrades)), ("magnetDescription", Label("MagnetDescription", upgrades)),
            ("modiferDescription", Label("ModifierDescription", upgrades)), ("buyStartPopup", popup));

        var caseGroup = Make("caseGroup", shop, false);
        Add<ShopOpenCase>(caseGroup, ("caseView", caseView), ("casebuttonText", Label("CasePrice", caseGroup)), ("buyStartPopup", popup));

        var store = Make("storeGroup", shop, false);
        Add<ShopParchaseButtonsHandler>(store, ("buttonStarterKit", Make("StarterKitButton", store)));
        Add<ShopWatchAd>(Make("WatchAd", store), ("coinCountText", Label("WatchAdText", store)));
        Add<ShopTimerController>(Make("DoubleCoins", store), ("doubleCoinsButtonText", Label("DoubleCoinsText", store)),
            ("buttonImage", Picture("DoubleCoinsImage", store)), ("enabledSprite", Sprite("double_on")), ("disabledSprite", Sprite("double_off")));
        return shop;
    }

    static readonly string[] categoryNames = { "jacket", "hat", "pants", "shoes" };

    static GameObject Customize(GameObject root, out List<GameObject> groups)
    {
        var customize = Make("CustomizeUI", root, false);
        var popup = NeedMoreStars("CustomizeNeedMoreStarsPopup", customize);
        groups = new List<GameObject>();
        for (int c = 0; c < 4; c++)
        {
            groups.Add(ClothGroup(categoryNames[c] + "Group", categoryNames[c], customize, c, Assets.Cloth[c].Length));
            groups.Add(ClothGroup(categoryNames[c] + "GroupFemale", categoryNames[c] + "F", customize, c, Assets.FemaleCloth[c].Length));
            Add<TEMP_Selection>(Make(((CategoryClothing)c) + "Selection", customize), ("category", (CategoryClothing)c));
        }
        var tags = Enumerable.Range(0, 4).Select(c => Label("Price" + c, Make("PriceTag" + c, customize))).ToArray();
        var glass = Make("GlassButton", customize);
        Add<GlassButton>(glass, ("toggleOn", Sprite("glasses_on")), ("toggleOff", Sprite("glasses_off")), ("toggeImge", Picture("GlassImage", glass)));
        Add<CustomizeStateUIControls>(customize, ("tags", tags), ("needMoreStartPopup", popup), ("buttonGlass", glass.GetComponent<GlassButton>()));
        return customize;
    }

    /// <summary>Item 0 is free and owned by default; the others cost 500, 2500, ...</summary>
    static GameObject ClothGroup(string name, string buttonName, GameObject parent, int category, int count)
    {
        var group = Make(name, parent);
        for (int i = 0; i < count; i++)
        {
            var button = Make(buttonName + i, group);
            Add<ButtonHandler>(button, ("price", i == 0 ? 0 : i == 1 ? 500 : 2500), ("lockMark", Make(buttonName + i + "Lock", button)),
                ("wornMark", Make(buttonName + i + "Worn", button)));
        }
        Add<ClothEventSetup>(group, ("category", category)).Setup();
        return group;
    }
}
