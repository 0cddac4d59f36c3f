// The player's scenes, in build order, as the Unity project held them: their objects, the game's
// components on them, the inspector's values and the buttons' listeners.
using System;
using Assets.Scripts.Advertisments;
using Assets.Scripts.Enumerators;
using Assets.Scripts.Options_Scripts;
using Assets.Scripts.UI;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One station for each tile-set name, in Enum.GetNames order. The index fixes where the
    /// station sits in the menu.
    /// </summary>
    public static readonly string[] Stations = Enum.GetNames(typeof(TilesetType));
    public const int RoomsPerSection = 2;
    public const float StationSpacing = 10f;

    public static void Register()
    {
        // Scenes are loaded by these names; the first argument of each registration must match.
        SceneManager.RegisterScene("LogoSplash", LogoSplash);
        SceneManager.RegisterScene("SplashScene", SplashScene);
        SceneManager.RegisterScene("IntroScene", IntroScene);
        SceneManager.RegisterScene("MainMenuMobile", MainMenuMobile);
        SceneManager.RegisterScene("GameplayScene", GameplayScene);
        SceneManager.RegisterScene("LevelEditor", LevelEditor.Build);
    }

    private static void LogoSplash()
    {
        var canvas = B.Ui("Logo Canvas", null);
        // The logos come from the canvas's own images, with a fade time of 0.5.
        canvas.Add<LogoSplashScript>(
            "BelroRaLogo", B.Image(canvas, "Studio Logo", "StudioLogo"),
            "MeldedorLogo", B.Image(canvas, "Publisher Logo", "PublisherLogo"),
            "FadeTime", 0.5f);
    }

    private static void SplashScene()
    {
        B.Camera("Main Camera", 5f);
        B.Go("Splash Scene Manager").Add<SplashSceneManager>();
        B.Go("Audio Manager").Add<AudioManager>(
            "OptionButtonAudioClip", B.Clip("OptionButton"), "AdsButtonAudioClip", B.Clip("AdsButton"),
            "HintButtonAudioClip", B.Clip("HintButton"), "ReloadButtonAudioClip", B.Clip("ReloadButton"),
            "UndoButtonAudioClip", B.Clip("UndoButton"), "SkipButtonAudioClip", B.Clip("SkipButton"),
            "PlayButtonAudioClip", B.Clip("PlayButton"), "LevelSelectButtonAudioClip", B.Clip("LevelSelectButton"),
            "UnlockSectionAudioClip", B.Clip("UnlockSection"), "BatteryDischarge", B.Clip("BatteryDischarge"),
            "BatteryCharge", B.Clip("BatteryCharge"), "DoorsClosing", B.Clip("DoorsClosing"),
            "DoorsOpening", B.Clip("DoorsOpening"), "OptionsPanelShow", B.Clip("OptionsPanelShow"),
            "OptionsPanelHide", B.Clip("OptionsPanelHide"), "HintPanelShow", B.Clip("HintPanelShow"),
            "HintPanelHide", B.Clip("HintPanelHide"), "PopupShow", B.Clip("PopupShow"), "PopupHide", B.Clip("PopupHide"),
            "RobotJumpIn", B.Clip("RobotJumpIn"), "EndGameParticles", B.Clip("EndGameParticles"));
        B.Go("Levels Loading Manager").Add<LevelsLoadingManager>();
        var overlay = OverlayUi();

        var ads = B.Go("Ads Manager");
        // The SDK component is added but disabled. Ads are requested through the wrappers in
        // _adProviders.
        ads.Add<Chartboost>().enabled = false;
        ads.Add<AdsManager>("_adProviders", new RewardedAdProvider[]
        {
            ads.Add<UnityAdsWrapper>("AndroidId", "1234567", "IphoneId", "1234568"),
            ads.Add<ChartboostWrapper>()
        });
        ads.Add<AdmobWrapper>();
        ads.Add<AdController>();

        // These paths rely on the names OverlayUi and BuyHintsButton give. Renaming any of them
        // makes transform.Find return null, and this then throws.
        var hintsPopup = overlay.transform.Find("Ads Popup/Buy Hints Popup");
        B.Go("Iap Manager").Add<IapManager>(
            "hintsText10", hintsPopup.Find("Buy 10 Hints/Price").GetComponent<Text>(),
            "hintsText25", hintsPopup.Find("Buy 25 Hints/Price").GetComponent<Text>(),
            "hintsText50", hintsPopup.Find("Buy 50 Hints/Price").GetComponent<Text>());
        B.Go("Free To Play Manager").Add<FreeToPlayManager>();
    }

    /// <summary>The interface over every scene, kept from the splash scene on.</summary>
    private static GameObject OverlayUi()
    {
        // Returns the root so SplashScene can look up the price labels inside it.
        var overlay = B.Ui("Overlay UI", null);
        B.Go("EventSystem", overlay).Add<EventSystem>();
        var main = B.Ui("Main UI", overlay);

        var battery = B.Ui("Battery", main);
        battery.Add<BatteryIndicatorBehaviour>("_batteryChargePrefab", Prefabs.BatteryCharge, "_chargesContainer", B.Ui("Charges", battery));
        var showAd = B.Button(battery, "ShowAdButton", "ShowAd", typeof(ShowAdButton));
        showAd.Animator(0.5f);
        var timer = B.Ui("Battery Timer", battery);
        var timerPanel = B.Ui("Timer", timer);
        timerPanel.Animator(0.3f);
        B.Label(timerPanel, "Timer Text", "");
        timer.Add<BatteryTimerBehaviour>("_timerGameObject", timerPanel);

        var bottom = B.Ui("Bottom Panel", main);
        var restart = B.ContainedButton(bottom, "RestartButton", "Restart", typeof(RestartButtonBehaviour));
        // Only the actions that cost charges get an indicator; home, credits and options do not.
        ChargeIndicator(restart, UserActionType.Restart);
        var undo = B.ContainedButton(bottom, "UndoButton", "Undo", typeof(UndoMoveButtonBehaviour));
        ChargeIndicator(undo, UserActionType.UndoMove);
        var skip = B.ContainedButton(bottom, "SkipButton", "Skip", typeof(SkipLevelButtonBehaviour));
        ChargeIndicator(skip, UserActionType.SkipLevel);
        var hintsPanel = B.Ui("Hints Panel", bottom);
        var hintsAnimator = hintsPanel.Animator(0.3f);
        var small = B.Button(hintsPanel, "HintSmallButton", "HintSmall", typeof(HintSmallButtonBehaviour));
        ChargeIndicator(small, UserActionType.SmallHint);
        var medium = B.Button(hintsPanel, "HintMediumButton", "HintMedium", typeof(HintMediumButtonBehaviour));
        ChargeIndicator(medium, UserActionType.MediumHint);
        var full = B.Button(hintsPanel, "HintFullButton", "HintFull", typeof(HintFullButtonBehaviour));
        full.Add<HintFullButtonBehaviour>("Low", B.Sprite("HintFullLow"), "Normal", B.Sprite("HintFull"),
            "HintsCountIndicator", B.Label(full, "Hints Count", "0"),
            "BuyMoreIndicator", B.Image(full, "Buy More", "BuyMore").gameObject,
            "CountImageIndicator", B.Image(full, "Count Image", "HintFull"));
        var hints = B.ContainedButton(bottom, "HintsButton", "Hints", typeof(HintsMainButtonBehaviour));
        // The frame sits beside the hints button under the same parent and starts disabled.
        var hintsTutorialFrame = B.Image(hints.transform.parent.gameObject, "Hints Tutorial Frame", "TutorialFrame");
        hintsTutorialFrame.enabled = false;
        // _bottomButtonsAnimator holds the Animators of the restart, undo and skip buttons'
        // parents, in that order; the hints button is not included.
        hints.Add<HintsMainButtonBehaviour>("HintButtonTutorial", B.Ui("Hints Tutorial", hintsTutorialFrame.gameObject),
            "_hintAnimator", hintsAnimator,
            "_bottomButtonsAnimator", new[]
            {
                restart.transform.parent.GetComponent<Animator>(), undo.transform.parent.GetComponent<Animator>(),
                skip.transform.parent.GetComponent<Animator>()
            });

        var home = B.ContainedButton(main, "HomeButton", "Home", typeof(HomeButtonBehaviour));

        var options = B.Ui("Options Panel", main);
        var optionsButton = B.Button(options, "OptionsButton", "OptionsDown", typeof(OptionsPanelToggleButtonBehaviour));
        var drawer = B.Ui("Options Drawer", options);
        drawer.Animator(0.3f);
        var slider = B.Ui("AnimationSpeedSlider", drawer).Add<Slider>("minValue", 0f, "maxValue", 1f);
        var mute = B.Button(drawer, "MuteButton", "MuteOff", typeof(MuteVolumeButtonBehaviour));
        B.Button(drawer, "DisableAdsOptionsButton", "DisableAds", typeof(DisableAdsOptionsButton));
        B.Ui("Restore Purchases", drawer).Add<PurchaseRestoreBehaviour>();
        // Link finds the button through the delegate's target, so each link component must sit on
        // the button it serves.
        Link(B.Button(drawer, "Link1Button", "Link1").Add<GameHomeLink>().UrlLinkOrWeb);
        Link(B.Button(drawer, "Link2Button", "Link2").Add<StudioOneLink>().UrlLinkOrWeb);
        Link(B.Button(drawer, "Link3Button", "Link3").Add<StudioTwoLink>().UrlLinkOrWeb);
        options.Add<OptionsPanelManager>("_animationSpeedSlider", slider, "_optionsPanelButton", optionsButton.GetComponent<Button>(),
            "_muteButton", mute.GetComponent<Button>(), "_muteButtonOnSprite", B.Sprite("MuteOn"),
            "_muteButtonOffSprite", B.Sprite("MuteOff"), "_optionsPanelDownSprite", B.Sprite("OptionsDown"),
            "_optionsPanelUpSprite", B.Sprite("OptionsUp"));

        var credits = B.ContainedButton(main, "CreditsButton", "Credits", typeof(CreditsButtonBehaviour));
        var buyPanel = B.Ui("Bottom Buy Panel", main);
        var disableAds = B.Button(buyPanel, "DisableAdsPurchaseButton", "DisableAds", typeof(DisableAdsPurchaseButton));
        B.Label(disableAds, "Disable Ads Price", "").gameObject.Add<DisablePriceTextBehaviour>();

        overlay.Add<OverlayUiCanvasManager>("_mainUiContainer", main, "_bottomPanel", bottom,
            "_optionsHomeButton", home.transform.parent.gameObject, "_creditsButton", credits.transform.parent.gameObject,
            "_bottomBuyPanel", buyPanel);
        overlay.Add<UiActionsHandler>();
        overlay.Add<TutorialShowFreeFlagOnUI>(
            "_freeFlags", new[] { FreeFlag(restart), FreeFlag(hints), FreeFlag(skip), FreeFlag(undo) },
            "ObjectToTurnON", new[] { restart.transform.parent.gameObject, undo.transform.parent.gameObject, skip.transform.parent.gameObject, hints.transform.parent.gameObject });

        var fade = B.Image(overlay, "Screen Fade", null);
        // The fade starts as fully transparent black and disabled.
        fade.color = new Color(0f, 0f, 0f, 0f);
        fade.enabled = false;
        fade.gameObject.Add<ScreenFadePanelBehaviour>("Speed", 0.3f);

        var popups = B.Ui("Ads Popup", overlay);
        var adPopup = B.Ui("Ad Popup", popups);
        B.Label(adPopup, "Ad Popup Text", "Out of energy: watch a video to recharge the battery");
        B.Button(adPopup, "PopupShowAdsButton", "ShowAd", typeof(PopUpShowAdsButtonBehaviour));
        B.Button(adPopup, "CloseAdPopupButton", "Close", typeof(ClosePopUpButtonBehaviour));
        var buyHints = B.Ui("Buy Hints Popup", popups);
        var hintsUi = buyHints.Add<HintsPurharseUI>();
        BuyHintsButton(buyHints, "Buy 10 Hints", hintsUi.Buy10Hints);
        BuyHintsButton(buyHints, "Buy 25 Hints", hintsUi.Buy25Hints);
        BuyHintsButton(buyHints, "Buy 50 Hints", hintsUi.Buy50Hints);
        // The watch-ad button reuses the full hint button's OnShowAds.
        B.Button(buyHints, "WatchAdForHintButton", "ShowAd").GetComponent<Button>().onClick.AddListener(full.GetComponent<HintFullButtonBehaviour>().OnShowAds);
        B.Button(buyHints, "CloseBuyHintsButton", "Close", typeof(ClosePopUpButtonBehaviour));
        var disableAdPopup = B.Ui("Disable Ad Popup", popups);
        var buyDisable = B.Button(disableAdPopup, "BuyDisableAdsButton", "DisableAds", typeof(DisableAdsPurchaseButton));
        B.Label(buyDisable, "Disable Ads Price", "").gameObject.Add<DisablePriceTextBehaviour>();
        B.Button(disableAdPopup, "CloseDisableAdsButton", "Close", typeof(ClosePopUpButtonBehaviour));
        popups.Add<AdsPopupBehaviour>("_adPopup", adPopup, "_buyHintsPopup", buyHints, "_disableAdPopup", disableAdPopup);

        var creditsPopup = B.Ui("Credits Popup", overlay);
        creditsPopup.Animator(0.3f);
        B.Label(creditsPopup, "Credits Text", "Credits");
        B.Button(creditsPopup, "CloseCreditsButton", "Close", typeof(CloseCreditsBehaviour));
        creditsPopup.Add<CreditsPopupBehaviour>();

        B.Label(overlay, "Ads Debug Text", "").gameObject.Add<AdsManagerDebugText>();
        var noConnection = B.Ui("No Connection", overlay);
        // The popup image starts inactive; NoConnectionPopupBehaviour sits on its parent.
        B.Image(noConnection, "No Connection Popup", "NoConnection", active: false);
        noConnection.Add<NoConnectionPopupBehaviour>();
        return overlay;
    }

    /// <summary>
    /// The indicator is named after its button, for example "RestartButton Cost", and switches
    /// between the Charge and Free sprites.
    /// </summary>
    private static void ChargeIndicator(GameObject button, UserActionType action)
    {
        var indicator = B.Image(button, button.name + " Cost", "Charge");
        indicator.gameObject.Add<ButtonsChargeIndicatorBehaviour>("_userAction", action,
            "_chargeIndicator", B.Label(indicator.gameObject, "Cost", ""), "normal", B.Sprite("Charge"), "free", B.Sprite("Free"));
    }

    /// <summary>
    /// Works only when the delegate's target is a Component whose object also holds a Button.
    /// </summary>
    private static void Link(UnityEngine.Events.UnityAction open)
    {
        ((Component)open.Target).GetComponent<Button>().onClick.AddListener(open);
    }

    /// <summary>
    /// Inactive at first, named for example "RestartButton Free Flag".
    /// </summary>
    private static GameObject FreeFlag(GameObject button)
    {
        return B.Image(button, button.name + " Free Flag", "FreeFlag", active: false).gameObject;
    }

    /// <summary>
    /// The label must be named "Price", because IapManager finds it by the path "Buy 10
    /// Hints/Price".
    /// </summary>
    private static void BuyHintsButton(GameObject popup, string name, UnityEngine.Events.UnityAction buy)
    {
        var button = B.Button(popup, name, "BuyHints");
        B.Label(button, "Price", "");
        button.GetComponent<Button>().onClick.AddListener(buy);
    }

    private static void IntroScene()
    {
        B.Camera("Main Camera", 5f);
        var intro = B.Go("Intro");
        intro.SpriteRenderer("Intro");
        intro.Add<IntroSceneManager>("_introAnimator", intro.Animator(6f));
    }

    private static void MainMenuMobile()
    {
        var camera = B.Camera("Main Camera", 6f).gameObject;
        // The lower drag limit matches the last station's position, so with four tile sets it is 3
        // × -10 = -30.
        var bottomLimit = (Stations.Length - 1) * -StationSpacing;
        camera.Add<MenuCameraManager>("_topDragLimit", B.Go("Top Drag Limit").At(0, 0).transform,
            "_bottomDragLimit", B.Go("Bottom Drag Limit").At(0, bottomLimit).transform);

        var selection = B.Go("Level Selection");
        // Stations are built before LevelSelectionManager is added.
        for (var i = 0; i < Stations.Length; i++) Station(selection, i);
        selection.Add<LevelSelectionManager>();

        var start = B.Go("Main Menu Start").At(0, 4);
        var play = B.Go("PlayButton", start);
        play.SpriteRenderer("Play");
        play.Add<SpriteMouseListener>();
        start.Add<MainMenuStartBehaviour>();

        var menuUi = B.Ui("Menu UI", null);
        var keyPasses = B.Image(menuUi, "Key Passes", "KeyPass").gameObject;
        B.Label(keyPasses, "KeyPassesText", "0");
        keyPasses.Add<KeyPassesIndicatorBehaviour>();
    }

    /// <summary>One station a tile set: one section of rooms, then the lock to the next station.</summary>
    private static void Station(GameObject parent, int index)
    {
        var name = Stations[index];
        var station = B.Go("Station " + name, parent).At(0, -index * StationSpacing);
        var section = B.Go("Section " + name, station);
        var front = B.Go("Section Front", section).At(0, 0, -1);
        front.SpriteRenderer("SectionFront");
        var rooms = B.Go("Rooms", section);
        for (var r = 1; r <= RoomsPerSection; r++)
        {
            // x is -4.5 + 3r, which places room 1 at -1.5 and room 2 at 1.5, centred on the
            // station.
            var room = B.Go("Room " + name + "_" + r, rooms).At(-4.5f + 3 * r, 0);
            var roomSprite = B.Go("Room Sprite", room);
            roomSprite.SpriteRenderer("Room");
            roomSprite.Add<SpriteMouseListener>();
            var door = B.Go("Door", room).At(0, -1);
            var doorPart = B.Go("Door Frame", door);
            doorPart.SpriteRenderer("DoorFrame");
            door.Add<SpaceStationDoorBehaviour>("_doorRenderer", door.SpriteRenderer("DoorRegular"), "_doorParts", new[] { doorPart },
                "_lockedDoorsSprite", B.Sprite("DoorLocked"), "_regularDoorsSprite", B.Sprite("DoorRegular"),
                "_skippedDoorsSprite", B.Sprite("DoorSkipped"), "_completedDoorsSprite", B.Sprite("DoorCompleted"));
            room.Add<SpaceStationRoomBehaviour>();
        }
        rooms.Add<SpaceStationRoomsManager>();
        // The last station has no lock, because no station follows it.
        if (index < Stations.Length - 1)
        {
            // The lock sits halfway down, at -5, between this station and the next.
            var sectionLock = B.Go("Lock " + name, section).At(0, -StationSpacing / 2);
            var lockButton = B.Go("Lock Button", sectionLock);
            lockButton.SpriteRenderer("Lock").color = Color.gray;
            lockButton.Add<SpriteMouseListener>();
            var cost = B.Go("Unlock Cost", sectionLock);
            cost.Add<TextMesh>();
            cost.Add<MeshRenderer>();
            // The lock's Animator starts disabled.
            sectionLock.Animator(1f).enabled = false;
            // Unlocking costs RoomsPerSection, which is 2.
            sectionLock.Add<SpaceStationSectionLockBehaviour>("UnlockCost", RoomsPerSection);
        }
        section.Add<SpaceStationSectionBehaviour>("_sectionFronts", new[] { front.GetComponent<SpriteRenderer>() });
        station.Add<SpaceStationManager>();
    }

    private static void GameplayScene()
    {
        var camera = B.Camera("Main Camera", 5f).gameObject;
        camera.Add<CameraSizeController>();
        var staticCamera = B.Camera("Static Layer Camera", 5f, main: false).gameObject;
        B.Go("Static Layer Quad", staticCamera).Add<MeshRenderer>();
        // The static layer renders into a 720 by 1280 texture with a 24-bit depth buffer.
        staticCamera.Add<StaticCameraController>("_staticLayerRenderTexture", new RenderTexture(720, 1280, 24) { name = "Static Layer" });

        B.Go("World").Add<GameplayWorldPresentationManager>(
            "FloorMaterial", new Material(Shader.Find("Sprites/Default")) { name = "Floor" },
            "WallsMaterial", new Material(Shader.Find("Sprites/Default")) { name = "Walls" });
        var logic = B.Go("Game Logic");
        logic.Add<GameLogicManager>();
        logic.Add<AnimationsManager>();
        logic.Add<GameController>();
        logic.Add<ControlsListener>();
        logic.Add<GameplayManager>();

        var hints = B.Go("Hints Controller");
        var hand = B.Go("Tutorial Hand", hints);
        hand.SpriteRenderer("TutorialHand");
        hints.Add<HintsController>("TutorialHandAnimator", hand.Animator(1f));
    }
}
