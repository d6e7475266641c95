/*
 * Builds the game's two scenes as object trees in code. Register pairs each scene name with a
 * builder method through Host.Scene, and Program's Host.LoadScene("Loading") is the call that asks
 * for the Loading builder by that name. Each builder creates GameObjects with Make, adds
 * components to them, then fills the components' public fields and button listeners, so every
 * reference is set before the builder returns. Prefabs are objects passed through Host.Prefab
 * right after creation and then filled the same way. The helpers at the end (Make, Text, Image,
 * Sprite, Button, Event) hold the shared conventions: positions local to a parent, objects that
 * may start hidden, a click sound on every button, and animator state events that call methods by
 * name.
 */
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the game's two scenes, Loading and GardenScene, built in code and wired field by
/// field as the editor's scene files wire them. Buttons call what the scenes' onClick lists call.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The strings must match the names passed to Host.LoadScene exactly. The builders are
        // passed as method groups and are not run here.
        Host.Scene("Loading", Loading);
        Host.Scene("GardenScene", GardenScene);
    }

    /// <summary>
    /// Builds the start scene with four parts: the service holder, the opening animation, the
    /// Loading component with its prefabs and animator, and the language manager.
    /// </summary>
    static void Loading()
    {
        GameObject services = Make("Services");
        ServiceCenter serviceCenter = services.AddComponent<ServiceCenter>();
        // The services list is a non-public instance field, so it is written through reflection.
        // If ServiceCenter has no non-public instance field with that exact name, GetField returns
        // null and the SetValue call throws, which stops the scene build here.
        typeof(ServiceCenter).GetField("services", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(serviceCenter,
            new List<IGameService> { new DataProviderService(), new ObjectReferenceService(), new TrackingService() });
        // DataLoadSupport sits on the same object as the ServiceCenter whose list was just filled,
        // and it gets a direct reference to it.
        services.AddComponent<DataLoadSupport>().serviceCenter = serviceCenter;
        services.AddComponent<GetComponents>();

        GameObject opening = Make("Opening");
        opening.AddComponent<Image>().sprite = new Sprite { name = "opening" };
        Animator openingAnimator = opening.AddComponent<Animator>();
        // The opening chains two animator states: partway through the "Opening" state the
        // PlayEnding method is called, and partway through "End" RemoveOpening is called.
        // AutoPlayAnimation below names "Opening" as the state to start with.
        Event(openingAnimator, "Opening", 1f, "PlayEnding");
        Event(openingAnimator, "End", 0.5f, "RemoveOpening");
        opening.AddComponent<AutoPlayAnimation>().animationName = "Opening";
        opening.AddComponent<Opening>();

        // CatPrefab makes a fresh prefab on each call, so this cat prefab is a different object
        // from the one GardenScene builds for its pool.
        Loading loading = Make("Loading").AddComponent<Loading>();
        loading.catPrefab = CatPrefab();
        // The crash reporter's prefab: a placeholder, the reporter is not rebuilt here.
        loading.Bugsnag = Host.Prefab(Make("Bugsnag"));
        // The loading animator is a bare Animator with no state events added, unlike the
        // opening's.
        loading.sceneAnimator = Make("LoadingAnimation").AddComponent<Animator>();

        Make("LanguageManager").AddComponent<LanguageManager>();
    }

    /// <summary>
    /// Builds the main scene in blocks: camera and areas, sound, prefabs, HUD, popups, spots,
    /// systems, the character and room, the shop, the remaining popups and the tutorials. Popup
    /// objects are made empty early so that buttons and systems built before them can capture them,
    /// and their components are added further down.
    /// </summary>
    static void GardenScene()
    {
        // ---- camera, areas, sound ----
        GameObject cameraObject = Make("Main Camera", null, 0, 0);
        // The camera sits at z = -10, behind the sprites, which all keep z = 0 because Make only
        // sets x and y.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.AddComponent<Camera>();
        GameObject yard = Make("Yard", null, 0, 0);
        // The room is placed 12 units to the right of the yard. SlideCamera gets both transforms,
        // and the Home and Yard buttons below call its GotoRoom and GotoYard.
        GameObject room = Make("Room", null, 12, 0);
        SlideCamera slideCamera = cameraObject.AddComponent<SlideCamera>();
        slideCamera.yard = yard.transform;
        slideCamera.room = room.transform;
        CameraFilterPack_Colors_Brightness brightness = cameraObject.AddComponent<CameraFilterPack_Colors_Brightness>();
        // The brightness filter starts disabled. CameraEffect receives the component itself, not a
        // copy of its settings.
        brightness.enabled = false;
        cameraObject.AddComponent<CameraEffect>().cameraEffect = brightness;

        Background background = Make("Background", yard).AddComponent<Background>();
        // The rock is a child of the background, so its (0, -4.5) is relative to the Background
        // object.
        background.rock = Make("Rock", background.gameObject, 0, -4.5f);
        Sprite(background.rock, "rock");

        MainSound mainSound = Make("Sound").AddComponent<MainSound>();
        mainSound.mountainSound = new AudioClip { name = "mountain" };
        mainSound.natureSound = new AudioClip { name = "nature" };
        mainSound.roomSound = new AudioClip { name = "room" };
        // Besides the loop count, the MainSound component is given three clips and an AudioSource
        // added to its own object.
        mainSound.natureSoundLoopTimes = 3;
        mainSound.audioSource = mainSound.gameObject.AddComponent<AudioSource>();

        // ---- prefabs ----
        GameObject catPrefab = CatPrefab();
        // One recycle effect prefab is made here and handed to the Recycle bin further down. The
        // other effects get their own prefabs inside the pool list.
        GameObject recycleEffect = EffectPrefab("RecycleEffect");

        // ---- HUD ----
        GameObject hud = Make("HUD", null, 0, 0, true, typeof(RectTransform));
        // The HUD and TopPanel get a RectTransform through Make's component list. TopPanel's
        // RectTransform is read back with GetComponent because MainGameUI stores that type.
        MainGameUI ui = hud.AddComponent<MainGameUI>();
        ui.topPanel = Make("TopPanel", hud, 0, 0, true, typeof(RectTransform)).GetComponent<RectTransform>();
        ui.topBar = Make("TopBar", ui.topPanel.gameObject, 0, 4.5f);
        ui.goldIcon = Make("GoldIcon", ui.topBar);
        Image(ui.goldIcon, "gold");
        ui.goldText = Text(Make("GoldText", ui.topBar), "0");
        ui.gemText = Text(Make("GemText", ui.topBar), "0");
        ui.goldAvgText = Text(Make("GoldPerSecond", ui.topBar), "");
        ui.levelText = Text(Make("LevelText", ui.topBar), "0");
        ui.levelProgress = Image(Make("LevelProgress", ui.topBar), "level_bar");
        // The speed badge starts hidden, and its SpeedText child is stored as x2Text.
        GameObject speedBadge = Make("SpeedBadge", ui.topBar, 0, 0, false);
        ui.x2Text = Text(Make("SpeedText", speedBadge), "");

        // ---- popups (filled below) ----
        GameObject popups = Make("Popups");
        // Every popup starts inactive under one Popups parent and gets an Animator plus a
        // PopupAnimation from the Popup helper.
        GameObject shopPopup = Popup("ShopPopup", popups);
        GameObject x2Popup = Popup("X2Popup", popups);
        GameObject x5Popup = Popup("X5Popup", popups);
        GameObject offlinePopup = Popup("OfflinePopup", popups);
        GameObject infoPopup = Popup("InfoPopup", popups);
        // Only the fusion popup opens with a state other than "Open". Its "FusionOpen" state is
        // given a FusionFinish event further down.
        GameObject fusionPopup = Popup("FusionPopup", popups, "FusionOpen");
        GameObject newCatPopup = Popup("NewCatPopup", popups);
        GameObject rewardPopup = Popup("RewardPopup", popups);
        GameObject settingPopup = Popup("SettingPopup", popups);
        GameObject missionPopup = Popup("MissionPopup", popups);
        GameObject boosterInfoPopup = Popup("BoosterInfoPopup", popups);
        GameObject noVideoPopup = Popup("NoVideoPopup", popups);
        GameObject fullSlotPopup = Popup("FullSlotPopup", popups);
        GameObject x2SuccessPopup = Popup("X2SuccessPopup", popups);
        GameObject x5SuccessPopup = Popup("X5SuccessPopup", popups);
        GameObject momDialog = Popup("MomDialog", popups);
        Text(Make("NoVideoText", noVideoPopup), "No video available right now");
        Text(Make("FullSlotText", fullSlotPopup), "No empty spot for a new cat");
        Text(Make("X2SuccessText", x2SuccessPopup), "Gold x2 is on");
        Text(Make("X5SuccessText", x5SuccessPopup), "Gold x5 is on");
        Text(Make("MomText", momDialog), "Take good care of the cats!");
        // Of the popups, only the no-video popup is stored on MainGameUI. The others are reached
        // through the button lambdas or through the components added later.
        ui.noVideoPopup = noVideoPopup;

        // The lambdas capture the popup objects, so a click activates that exact object. Each
        // click first plays the click sound that Button adds ahead of every action.
        ui.shopBtn = Button("ShopButton", hud, () => shopPopup.SetActive(true)).gameObject;
        // Made with no action; ShopUI.QuickBuy is added to this button in the shop block.
        ui.quickShopbtn = Button("QuickBuyButton", hud, null).gameObject;
        ui.x2Btn = Button("X2Button", hud, () => x2Popup.SetActive(true)).gameObject;
        ui.missionBtn = Button("MissionButton", hud, () => missionPopup.SetActive(true)).gameObject;
        ui.homeBtn = Button("HomeButton", hud, slideCamera.GotoRoom).gameObject;
        Button("YardButton", hud, slideCamera.GotoYard);
        // The settings button's Button gets only the click sound. Opening the settings popup goes
        // through ButtonClick's own UnityEvent instead, next to a CanvasGroup on the same object.
        GameObject settingButton = Button("SettingButton", hud, null).gameObject;
        settingButton.AddComponent<CanvasGroup>();
        ButtonClick settingClick = settingButton.AddComponent<ButtonClick>();
        settingClick.buttonEvent = new UnityEvent();
        settingClick.buttonEvent.AddPersistentListener(() => settingPopup.SetActive(true));
        // Both notification dots are inactive children of their buttons. The mission dot is handed
        // to MissionManager in the systems block.
        ui.notifyRoom = Image(Make("RoomNotify", ui.homeBtn, 0, 0, false), "notify").gameObject;
        GameObject missionNotify = Image(Make("MissionNotify", ui.missionBtn, 0, 0, false), "notify").gameObject;
        ui.infoPopup = infoPopup.AddComponent<InfoPopup>();
        // Each story gets an ID and its lines in order: story 1 has three lines, story 2 has two
        // and story 3 has one. All three start hidden under Popups.
        ui.storyLine1 = Story("StoryLine1", popups, 1, "Grandma left you her garden by the lake.", "Her cats are hungry, and the lake is full of fish.", "Buy some eggs and raise the cats!");
        ui.storyLine2 = Story("StoryLine2", popups, 2, "Welcome to the house.", "Boosters you buy appear here.");
        ui.storyLine3 = Story("StoryLine3", popups, 3, "A level 14 cat! The whole lake knows your name now.");

        // ---- spots ----
        SpotManager spotManager = Make("SpotManager").AddComponent<SpotManager>();
        // All four lists are fresh and empty before the loops fill them, so a second build of the
        // scene does not append to older lists.
        spotManager.spots = new List<Spot>();
        spotManager.fishingSpots = new List<Spot>();
        spotManager.preDefineFishingSpot = new List<Spot>();
        spotManager.orderUnlockFishing = new List<Spot>();
        for (int i = 0; i < 12; i++)
        {
            // The first twelve spots form a grid of 3 columns and 4 rows. Example for i = 4: x =
            // -1.8 + 1.8 × (4 % 3) = 0 and y = 1.5 - 1.8 × (4 / 3) = 1.5 - 1.8 = -0.3, with
            // integer division for the row. IDs run from 1 to 12.
            Spot spot = NewSpot("Spot" + (i + 1), yard, i + 1, -1.8f + 1.8f * (i % 3), 1.5f - 1.8f * (i / 3), false);
            // Only spots 1 to 6, the top two rows, start active. The other six exist but are
            // hidden.
            spot.gameObject.SetActive(i < 6);
            spotManager.spots.Add(spot);
        }
        for (int i = 0; i < 6; i++)
        {
            // The fishing spots form one row at y = 3.6, from x = -4.5 to -4.5 + 1.8 × 5 = 4.5,
            // with IDs 101 to 106.
            Spot spot = NewSpot("FishingSpot" + (i + 1), yard, 101 + i, -4.5f + 1.8f * i, 3.6f, true);
            // Every fishing spot also goes into the general spots list, so spots ends with 18
            // entries and fishingSpots with 6.
            spotManager.spots.Add(spot);
            // The first fishing spot goes to preDefineFishingSpot and the other five go to
            // orderUnlockFishing, in the order the loop builds them.
            spotManager.fishingSpots.Add(spot);
            (i == 0 ? spotManager.preDefineFishingSpot : spotManager.orderUnlockFishing).Add(spot);
        }

        Recycle recycle = Make("Recycle", yard, 0, -6).AddComponent<Recycle>();
        Sprite(recycle.gameObject, "recycle_bin");
        recycle.recycleEffect = recycleEffect;

        PoolingSystem pooling = Make("PoolingSystem").AddComponent<PoolingSystem>();
        // Each pool entry pairs a PoolID with a prefab and a start count: 3 each for the drop,
        // merge and coin effects, 1 for the unlock effect and 6 for cats. The cat entry reuses the
        // cat prefab made above.
        pooling._poolObjects = new List<PoolObject>
        {
            new PoolObject { ID = PoolID.DropCat, _prefabGameObject = EffectPrefab("DropCatEffect"), _startValue = 3 },
            new PoolObject { ID = PoolID.MergeCat, _prefabGameObject = EffectPrefab("MergeCatEffect"), _startValue = 3 },
            new PoolObject { ID = PoolID.UnlockCat, _prefabGameObject = EffectPrefab("UnlockCatEffect"), _startValue = 1 },
            new PoolObject { ID = PoolID.CollectCoin, _prefabGameObject = EffectPrefab("CollectCoinEffect"), _startValue = 3 },
            new PoolObject { ID = PoolID.Cat, _prefabGameObject = catPrefab, _startValue = 6 },
        };

        // ---- systems ----
        GameObject systems = Make("Systems");
        // All systems share the one Systems object. Only the components that need fields set are
        // kept in locals.
        systems.AddComponent<MoveToSpotSystem>();
        MergeSystem mergeSystem = systems.AddComponent<MergeSystem>();
        systems.AddComponent<LevelSystem>();
        RewardSystem rewardSystem = systems.AddComponent<RewardSystem>();
        MissionManager missionManager = systems.AddComponent<MissionManager>();
        missionManager.notifyIcon = missionNotify;
        systems.AddComponent<RandomSpawnSystem>();
        HintSystem hintSystem = systems.AddComponent<HintSystem>();
        // The hint hand is a hidden child of the yard, so it uses yard coordinates.
        hintSystem.timeCooldown = 10;
        hintSystem.hintObject = Make("Hint", yard, 0, 0, false);
        Sprite(hintSystem.hintObject, "hint_hand");
        GoldController goldController = Make("GoldController").AddComponent<GoldController>();
        FeatureHighlight featureHighlight = Make("FeatureHighlight").AddComponent<FeatureHighlight>();
        // FeatureHighlight gets the same four HUD button objects that MainGameUI holds, not
        // copies.
        featureHighlight.shopButton = ui.shopBtn;
        featureHighlight.x2Button = ui.x2Btn;
        featureHighlight.missionButton = ui.missionBtn;
        featureHighlight.homeButton = ui.homeBtn;
        Make("FacebookTracking").AddComponent<FacebookTracking>();
        Make("GoogleMobileAds").AddComponent<GoogleMobileAdsBehaviour>();

        // ---- the travelling character, Mom and the room's boosters ----
        CharacterMovement character = Make("Character", yard, -4, -2.5f).AddComponent<CharacterMovement>();
        Sprite(character.gameObject, "character");
        // The start point matches the character's own position (-4, -2.5). The stop point is on
        // the same line at x = 3.2.
        character.startPoint = Make("CharacterStart", yard, -4, -2.5f).transform;
        character.stopPoint = Make("CharacterStop", yard, 3.2f, -2.5f).transform;
        character.speed = 1.5f;
        character.restTime = 30;
        ObjectClickDetect characterClick = character.gameObject.AddComponent<ObjectClickDetect>();
        characterClick._clickEvent = new UnityEvent();
        // Clicking the character itself opens the x5 popup, through ObjectClickDetect's event
        // rather than a Button.
        characterClick._clickEvent.AddPersistentListener(() => x5Popup.SetActive(true));

        GameObject mom = Make("Mom", room, -2, -2);
        Sprite(mom, "mom");
        mom.AddComponent<Mom>().momDialog = momDialog;

        // The booster info popup is filled with its four display fields here, and the six room
        // boosters below all share this one component.
        BoosterInforPopup boosterInfor = boosterInfoPopup.AddComponent<BoosterInforPopup>();
        boosterInfor.boosterName = Text(Make("BoosterInfoName", boosterInfoPopup), "");
        boosterInfor.boosterID = Text(Make("BoosterInfoID", boosterInfoPopup), "");
        boosterInfor.boosterDescription = Text(Make("BoosterInfoDescription", boosterInfoPopup), "");
        boosterInfor.boosterImage = Image(Make("BoosterInfoImage", boosterInfoPopup), null);
        string[] boosterIDs = { "fishing_1", "fishing_2", "fishing_3", "discount_1", "discount_2", "discount_3" };
        for (int i = 0; i < boosterIDs.Length; i++)
        {
            // The boosters form a grid of 3 columns and 2 rows in the room. Example for i = 4: x =
            // -3 + 1.5 × 1 = -1.5 and y = 2 - 2 × 1 = 0. Each booster object is named by its ID
            // string.
            GameObject booster = Make(boosterIDs[i], room, -3 + 1.5f * (i % 3), 2 - 2 * (i / 3));
            Sprite(booster, "booster_" + boosterIDs[i]);
            // Each booster has its own "New" badge child, placed at the booster's origin.
            Sprite(Make("New", booster), "new_badge");
            booster.AddComponent<BoosterObject>().boosterInforPopup = boosterInfor;
        }

        // ---- shop: cats, boosters, gem packs ----
        ShopUI shopUI = Make("Shop").AddComponent<ShopUI>();
        // ShopView is the cats tab and the only one of the three tab views that starts active.
        // BoosterView and DiamondView below start hidden.
        shopUI.ShopView = Make("ShopView", shopPopup);
        shopUI.shopContainer = Make("ShopContainer", shopUI.ShopView).transform;
        ScrollRect scrollRect = shopUI.ShopView.AddComponent<ScrollRect>();
        // ShopUI gets the ShopItem component on the prefab, so copies of it carry the buttons and
        // texts wired in ShopItemPrefab.
        shopUI.shopItem = ShopItemPrefab();
        shopUI.fullSlotPopup = fullSlotPopup;
        shopUI.quickBuyButton = ui.quickShopbtn.GetComponent<Button>();
        shopUI.quickBuyButton.onClick.AddPersistentListener(shopUI.QuickBuy);
        shopUI.quickBuyPrice = Text(Make("QuickBuyPrice", ui.quickShopbtn), "");
        shopUI.quickBuyIcon = Image(Make("QuickBuyIcon", ui.quickShopbtn), null);
        // The FREE label is a hidden child of the shop button.
        shopUI.freeText = Text(Make("FreeText", ui.shopBtn, 0, 0, false), "FREE").gameObject;
        shopUI.newCatPopup = newCatPopup.AddComponent<NewCatPopup>();
        shopUI.shopTutorial = Make("ShopTutorial", shopPopup, 0, 0, false);
        GameObject effectHolder = Make("BuildEffectHolder", shopPopup);
        GameObject buildEffect = Make("BuildEffect", effectHolder, 0, 0, false);
        Sprite(buildEffect, "build_effect");
        shopUI.buildEffect = buildEffect.AddComponent<Animator>();
        // The build effect uses the same pattern as the pooled effects: "Play" starts
        // automatically and DisableObject is called partway through it.
        Event(shopUI.buildEffect, "Play", 0.5f, "DisableObject");
        buildEffect.AddComponent<AutoPlayAnimation>().animationName = "Play";
        // The shop button now has three listeners in this order: the click sound, activating the
        // shop popup, then OpenShopView.
        ui.shopBtn.GetComponent<Button>().onClick.AddPersistentListener(shopUI.OpenShopView);

        GameObject boosterView = Make("BoosterView", shopPopup, 0, 0, false);
        BoosterPopup boosterPopup = boosterView.AddComponent<BoosterPopup>();
        // The booster list is not built here but loaded by the name "Booster Collection" through
        // Resources.Load.
        boosterPopup.boosterCollection = Resources.Load<BoosterCollection>("Booster Collection");
        boosterPopup.boosterItemPrefab = BoosterItemPrefab();
        boosterPopup.container = Make("BoosterContainer", boosterView, 0, 0, true, typeof(RectTransform)).GetComponent<RectTransform>();
        boosterPopup.fishingEarningText = Text(Make("FishingEarningText", boosterView), "");
        boosterPopup.discountText = Text(Make("DiscountText", boosterView), "");
        GameObject diamondView = Make("DiamondView", shopPopup, 0, 0, false);
        diamondView.AddComponent<IAPSupport>();
        Text(Make("DiamondPacks", diamondView), "Gem packs: 30, 180, 420, 960 (from the store)");

        Text(Make("ShopTitle", shopPopup), "SHOP").gameObject.AddComponent<LangugageTransSupport>();
        // Each tab button turns its own view on and the other two off, so one of the three views
        // is shown after any tab click.
        Button catsTab = Button("CatsTab", shopPopup, () => { shopUI.ShopView.SetActive(true); boosterView.SetActive(false); diamondView.SetActive(false); });
        shopUI.otherButton = Button("OtherButton", shopPopup, () => { boosterView.SetActive(true); shopUI.ShopView.SetActive(false); diamondView.SetActive(false); });
        // The boosters tab starts non-interactable with a lock image. Its notify dot is a hidden
        // child that BoosterPopup controls.
        shopUI.otherButton.interactable = false;
        Image(Make("Lock", shopUI.otherButton.gameObject), "lock");
        boosterPopup.notify = Image(Make("BoosterNotify", shopUI.otherButton.gameObject, 0, 0, false), "notify").gameObject;
        Button diamondTab = Button("DiamondTab", shopPopup, () => { diamondView.SetActive(true); shopUI.ShopView.SetActive(false); boosterView.SetActive(false); });
        Button shopClose = CloseButton("ShopClose", shopPopup);

        TutorialShop tutorialShop = shopUI.shopTutorial.AddComponent<TutorialShop>();
        tutorialShop.shopButton = catsTab;
        tutorialShop.closeButton = shopClose;
        tutorialShop.diamondBtn = diamondTab;
        tutorialShop.scrollRect = scrollRect;
        tutorialShop.hand1 = Sprite(Make("ShopHand1", shopUI.shopTutorial, 0, 0, false), "hand");
        tutorialShop.hand2 = Sprite(Make("ShopHand2", shopUI.shopTutorial, 0, 0, false), "hand");
        tutorialShop.hand3 = Sprite(Make("ShopHand3", shopUI.shopTutorial, 0, 0, false), "hand");
        // Tapping the boosters tab also moves the shop tutorial on through Step2, after the
        // tab-switch lambda added when the button was made.
        shopUI.otherButton.onClick.AddPersistentListener(tutorialShop.Step2);

        // ---- the other popups ----
        X2GoldPopup x2 = x2Popup.AddComponent<X2GoldPopup>();
        x2.timeText = Text(Make("X2Time", x2Popup), "00:00");
        x2.processBarCustom = Make("X2Bar", x2Popup).AddComponent<ProcessBarCustom>();
        // The progress bar's Image sits on the same object as ProcessBarCustom.
        x2.processBarCustom.bar = Image(x2.processBarCustom.gameObject, "x2_bar");
        x2.x2Button = Button("X2AdButton", x2Popup, x2.WatchAds);
        x2.gemButton = Button("X2GemButton", x2Popup, x2.UseDiamond);
        x2.gemButton.gameObject.AddComponent<CanvasGroup>();
        x2.successPopup = x2SuccessPopup;
        x2.x2Image = Image(Make("X2Image", x2Popup), "x2_off");
        // The x2 image starts with the "x2_off" sprite, and the "x2_on" sprite is stored
        // separately for X2GoldPopup to use. The x5 popup below follows the same pattern.
        x2.x2Sprite = new Sprite { name = "x2_on" };
        Button x2Close = CloseButton("X2Close", x2Popup);
        // Closing the x2 popup runs the close animation first and then Openx2Effect.
        x2Close.onClick.AddPersistentListener(x2.Openx2Effect);

        X5GoldPopup x5 = x5Popup.AddComponent<X5GoldPopup>();
        x5.characterMovement = character;
        x5.successPopup = x5SuccessPopup;
        x5.x5Button = Button("X5AdButton", x5Popup, x5.X5GoldWatchAds);
        x5.x5Image = Image(Make("X5Image", x5Popup), "x5_off");
        x5.x5Sprite = new Sprite { name = "x5_on" };
        CloseButton("X5Close", x5Popup);

        GoldOfflinePopup offline = offlinePopup.AddComponent<GoldOfflinePopup>();
        offline.valueText = Text(Make("OfflineValue", offlinePopup), "");
        // Neither multiplier button gets an action here; only OfflineClaim calls AddGoldClose. The
        // x3 button also gets a CanvasGroup.
        offline.x2Btn = Button("OfflineX2", offlinePopup, null);
        offline.x3Btn = Button("OfflineX3", offlinePopup, null);
        offline.x3Btn.gameObject.AddComponent<CanvasGroup>();
        Button("OfflineClaim", offlinePopup, offline.AddGoldClose);
        // GoldController opens offline earnings through this component, not through a button.
        goldController.goldOfflinePopup = offline;

        ui.infoPopup.catName = Text(Make("InfoName", infoPopup), "");
        ui.infoPopup.catLevel = Text(Make("InfoLevel", infoPopup), "");
        ui.infoPopup.revenueProgress = Image(Make("InfoRevenue", infoPopup), "revenue_bar");
        ui.infoPopup.fishingRateProgress = Image(Make("InfoFishingRate", infoPopup), "fishing_rate_bar");
        ui.infoPopup.lockImage = Image(Make("InfoLock", infoPopup), "lock");
        ui.infoPopup.iconAnimation = Make("InfoAnimation", infoPopup).AddComponent<SkeletonGraphic>();
        Button("InfoNext", infoPopup, ui.infoPopup.Next);
        Button("InfoPrev", infoPopup, ui.infoPopup.Prev);
        CloseButton("InfoClose", infoPopup);

        FusionPopup fusion = fusionPopup.AddComponent<FusionPopup>();
        // The fusion popup's Animator was added by the Popup helper and is read back here to add
        // the FusionFinish event to its "FusionOpen" state.
        Event(fusionPopup.GetComponent<Animator>(), "FusionOpen", 1f, "FusionFinish");
        // The two cats being merged sit under the Merging object, and the result image, texts and
        // bars sit under FusionInfo.
        fusion.fusionFinish = Make("Merging", fusionPopup);
        fusion.cat1 = Image(Make("FusionCat1", fusion.fusionFinish), null);
        fusion.cat2 = Image(Make("FusionCat2", fusion.fusionFinish), null);
        fusion.infoPanel = Make("FusionInfo", fusionPopup);
        fusion.resultCat = Image(Make("FusionResult", fusion.infoPanel), null);
        fusion.nameText = Text(Make("FusionName", fusion.infoPanel), "");
        fusion.levelText = Text(Make("FusionLevel", fusion.infoPanel), "");
        fusion.progressRevenue = Image(Make("FusionRevenue", fusion.infoPanel), "revenue_bar");
        fusion.progressSpeed = Image(Make("FusionSpeed", fusion.infoPanel), "speed_bar");
        fusion.shareButton = Button("FusionShare", fusionPopup, fusion.Share).gameObject;
        fusion.closeButton = CloseButton("FusionClose", fusionPopup).gameObject;
        // MergeSystem and, further down, TutorialManager both hold this same FusionPopup
        // component.
        mergeSystem.fusionPopup = fusion;

        shopUI.newCatPopup.resultCat = Image(Make("NewCatImage", newCatPopup), null);
        shopUI.newCatPopup.nameText = Text(Make("NewCatName", newCatPopup), "");
        shopUI.newCatPopup.levelText = Text(Make("NewCatLevel", newCatPopup), "");
        shopUI.newCatPopup.progressRevenue = Image(Make("NewCatRevenue", newCatPopup), "revenue_bar");
        shopUI.newCatPopup.progressSpeed = Image(Make("NewCatSpeed", newCatPopup), "speed_bar");
        // Closing the new-cat popup plays its close animation and then shows the cats shop view
        // again.
        CloseButton("NewCatClose", newCatPopup).onClick.AddPersistentListener(() => shopUI.ShopView.SetActive(true));

        RewardPopup reward = rewardPopup.AddComponent<RewardPopup>();
        reward.levelText = Text(Make("RewardLevel", rewardPopup), "");
        Text(Make("RewardTitle", rewardPopup), "LEVEL UP").gameObject.AddComponent<LangugageTransSupport>();
        // All four reward panels start hidden, each with an icon and an Amount holder around a
        // Value text.
        reward.gemReward = RewardPanel("GemReward", rewardPopup, "gem");
        reward.goldReward = RewardPanel("GoldReward", rewardPopup, "gold");
        reward.normalSpotReward = RewardPanel("SpotReward", rewardPopup, "spot");
        reward.fishingSpotReward = RewardPanel("FishingSpotReward", rewardPopup, "fishing_spot");
        CloseButton("RewardClose", rewardPopup);
        GameObject gemBar = Make("GemProgress", rewardPopup, 0, 3.8f, true, typeof(RectTransform));
        GemProgressbar gemProgressbar = gemBar.AddComponent<GemProgressbar>();
        gemProgressbar.progress = Image(Make("GemBar", gemBar), "gem_bar");
        // The gem bar's ProcessBarCustom sits on the same object as the Image it fills.
        gemProgressbar.processBarCustom = gemProgressbar.progress.gameObject.AddComponent<ProcessBarCustom>();
        gemProgressbar.processBarCustom.bar = gemProgressbar.progress;
        gemProgressbar.goal = new List<RectTransform>();
        // Three goal markers are made, each with a gem image and an empty GoalLevel text, and
        // added to goal in order 1 to 3.
        for (int i = 1; i <= 3; i++)
        {
            GameObject goal = Make("GemGoal" + i, gemBar, 0, 0, true, typeof(RectTransform));
            Image(goal, "gem");
            Text(Make("GoalLevel", goal), "");
            gemProgressbar.goal.Add(goal.GetComponent<RectTransform>());
        }
        rewardSystem.rewardPopup = reward;

        SettingPopup setting = settingPopup.AddComponent<SettingPopup>();
        Text(Make("SettingTitle", settingPopup), "SETTINGS").gameObject.AddComponent<LangugageTransSupport>();
        setting.soundOn = new Sprite { name = "sound_on" };
        setting.soundOff = new Sprite { name = "sound_off" };
        setting.musicOn = new Sprite { name = "music_on" };
        setting.musicOff = new Sprite { name = "music_off" };
        // The sound and music buttons each carry an Image on the button object itself, and the
        // stored on and off sprites are for those Images.
        setting.soundBtn = Image(Button("SoundButton", settingPopup, setting.ChangeSoundOption).gameObject, null);
        setting.musicBtn = Image(Button("MusicButton", settingPopup, setting.ChangeMusicOption).gameObject, null);
        // The reset and gem buttons call MainGameUI methods, not SettingPopup ones.
        Button("ResetButton", settingPopup, ui.ClearData);
        Button("GemCheatButton", settingPopup, ui.AddGem);
        CloseButton("SettingClose", settingPopup);

        MissionPopup missions = missionPopup.AddComponent<MissionPopup>();
        Text(Make("MissionTitle", missionPopup), "MISSIONS").gameObject.AddComponent<LangugageTransSupport>();
        missions.container = Make("MissionContainer", missionPopup).transform;
        missions.dailyTitle = Text(Make("DailyTitle", missionPopup), "DAILY").transform;
        missions.dailyTitle.gameObject.AddComponent<LangugageTransSupport>();
        // The daily title is a child of the popup, but the achievement title sits inside the
        // mission container.
        missions.archievermentTitle = Text(Make("AchievementTitle", missions.container.gameObject), "ACHIEVEMENTS").transform;
        missions.archievermentTitle.gameObject.AddComponent<LangugageTransSupport>();
        // The mission panel prefab's root starts inactive, and MissionPopup stores its transform.
        missions.missionPanel = MissionPanelPrefab().transform;
        CloseButton("MissionClose", missionPopup);

        Text(Make("BoosterInfoTitle", boosterInfoPopup), "BOOSTERS").gameObject.AddComponent<LangugageTransSupport>();
        CloseButton("BoosterInfoClose", boosterInfoPopup);
        CloseButton("NoVideoClose", noVideoPopup);
        CloseButton("FullSlotClose", fullSlotPopup);
        CloseButton("X2SuccessClose", x2SuccessPopup);
        CloseButton("X5SuccessClose", x5SuccessPopup);
        CloseButton("MomClose", momDialog);

        // ---- tutorials ----
        TutorialManager tutorialManager = Make("TutorialManager").AddComponent<TutorialManager>();
        tutorialManager.shopButton = ui.shopBtn;
        tutorialManager.quickShop = ui.quickShopbtn;
        tutorialManager.fusionPopup = fusion;
        // TutorialManager holds only the first story object, but each of the three StoryLine
        // components gets a reference back to the manager.
        tutorialManager.storyLine = ui.storyLine1;
        ui.storyLine1.GetComponent<StoryLine>().tutorialManager = tutorialManager;
        ui.storyLine2.GetComponent<StoryLine>().tutorialManager = tutorialManager;
        ui.storyLine3.GetComponent<StoryLine>().tutorialManager = tutorialManager;
        GameObject tutorials = Make("Tutorials", yard);
        // The collect and shop hands are made before the list because they get extra components,
        // and the list then reuses these same objects.
        GameObject collectHand = Step(tutorials, "CollectGoldHand", "Tap the basket to collect the gold");
        collectHand.AddComponent<CollectGoldTutorialHand>();
        GameObject shopHand = Step(tutorials, "GoToShopHand", "A new booster shop is open: tap the shop");
        FollowShop followShop = shopHand.AddComponent<FollowShop>();
        followShop.shopBtn = ui.shopBtn;
        // FollowShop follows the shop button with an offset of 0.6 units upward.
        followShop.changePosition = new Vector3(0, 0.6f, 0);
        // Tutorial 1 has six steps in order, tutorial 2 has the wait step and then the collect
        // hand, and tutorial 3 has only the shop hand. Every step is a hidden hand sprite with a
        // hint text under Tutorials in the yard.
        tutorialManager.tutorials = new List<Tutorial>
        {
            new Tutorial { ID = 1, steps = new List<GameObject>
            {
                Step(tutorials, "BuyEggHand1", "Tap quick buy for a free egg"),
                Step(tutorials, "BuyEggHand2", "One more free egg"),
                Step(tutorials, "HatchHand1", "Tap an egg to hatch it"),
                Step(tutorials, "HatchHand2", "Hatch the other egg"),
                Step(tutorials, "MergeHand", "Drag one cat onto the other to merge them"),
                Step(tutorials, "FishingHand", "Drag a cat to the fishing spot"),
            } },
            new Tutorial { ID = 2, steps = new List<GameObject> { Step(tutorials, "WaitFishHand", "The cat is fishing: wait for the basket"), collectHand } },
            new Tutorial { ID = 3, steps = new List<GameObject> { shopHand } },
        };
    }

    // ---- prefabs ----

    static GameObject CatPrefab()
    {
        // Each call makes a new cat prefab. It starts as an egg with an egg sprite, and
        // SpinePlayInFrame is given the SkeletonAnimation on the same object.
        GameObject cat = Host.Prefab(Make("Cat"));
        Cat component = cat.AddComponent<Cat>();
        component.isEgg = true;
        component.eggSprite = new Sprite { name = "egg" };
        cat.AddComponent<MoveSystem>();
        cat.AddComponent<SpriteRenderer>();
        SkeletonAnimation skeleton = cat.AddComponent<SkeletonAnimation>();
        cat.AddComponent<SpinePlayInFrame>().skeletonAnimation = skeleton;
        cat.AddComponent<SortLayerSupport>();
        cat.AddComponent<SmoothMove>();
        return cat;
    }

    /// <summary>
    /// The name is used three times: for the object, for the sprite name and for the pool entry's
    /// prefab. Each effect starts its "Play" state automatically, and DisableObject is called
    /// partway through it.
    /// </summary>
    static GameObject EffectPrefab(string name)
    {
        GameObject effect = Host.Prefab(Make(name));
        Sprite(effect, name);
        Event(effect.AddComponent<Animator>(), "Play", 0.5f, "DisableObject");
        effect.AddComponent<AutoPlayAnimation>().animationName = "Play";
        return effect;
    }

    static ShopItem ShopItemPrefab()
    {
        // ShopItemPrefab returns the ShopItem component rather than the object, and callers store
        // it that way.
        GameObject go = Host.Prefab(Make("ShopItem", null, 0, 0, true, typeof(RectTransform)));
        ShopItem item = go.AddComponent<ShopItem>();
        item.itemImage = Image(Make("CatImage", go), null);
        item.levelText = Text(Make("Level", go), "");
        item.nameText = Text(Make("Name", go), "");
        // The discount text sits inside a hidden Discount object, so it shows only once that
        // parent is activated.
        item.discountText = Text(Make("DiscountText", Make("Discount", go, 0, 0, false)), "");
        item.buyButton = Button("BuyButton", go, null);
        // Both buy buttons call GenerateCat: the gold button passes false and the gem button
        // passes true, after the click sound on each.
        item.buyButton.onClick.AddPersistentListener<bool>(item.GenerateCat, false);
        item.priceText = Text(Make("Price", item.buyButton.gameObject), "");
        item.gemButton = Button("GemButton", go, null);
        item.gemButton.onClick.AddPersistentListener<bool>(item.GenerateCat, true);
        Text(Make("GemPrice", item.gemButton.gameObject), "");
        item.infomation = Button("InfoButton", go, item.OpenCatInfomation);
        // The lock button gets only the click sound, while the info and ads buttons call ShopItem
        // methods.
        item.lockButton = Button("LockButton", go, null);
        item.adsButton = Button("AdsButton", go, item.WatchAd);
        return item;
    }

    static BoosterItem BoosterItemPrefab()
    {
        GameObject go = Host.Prefab(Make("BoosterItem", null, 0, 0, true, typeof(RectTransform)));
        BoosterItem item = go.AddComponent<BoosterItem>();
        item.boosterName = Text(Make("Name", go), "");
        item.boosterDescription = Text(Make("Description", go), "");
        item.boosterIcon = Image(Make("Icon", go), null);
        item.buyButton = Button("BuyButton", go, null);
        item.priceText = Text(Make("Price", item.buyButton.gameObject), "");
        // The owned and locked icons start hidden.
        item.ownedIcon = Image(Make("Owned", go, 0, 0, false), "owned").gameObject;
        item.lockedIcon = Image(Make("Locked", go, 0, 0, false), "lock").gameObject;
        return item;
    }

    static GameObject MissionPanelPrefab()
    {
        // Unlike the other prefabs, the mission panel root is made inactive.
        GameObject go = Host.Prefab(Make("MissionPanel", null, 0, 0, false, typeof(RectTransform)));
        MissionPanelUI panel = go.AddComponent<MissionPanelUI>();
        panel.description = Text(Make("Description", go), "");
        panel.progressCountText = Text(Make("Progress", go), "");
        panel.processBarCustom = Make("ProgressBar", go).AddComponent<ProcessBarCustom>();
        panel.processBarCustom.bar = Image(panel.processBarCustom.gameObject, "mission_bar");
        panel.rewardText = Text(Make("Reward", go), "");
        panel.rewardIcon = Image(Make("RewardIcon", go), null);
        // The gem and gold sprites are stored for rewardIcon to switch between; rewardIcon itself
        // starts with no sprite.
        panel.diamonIcon = new Sprite { name = "gem" };
        panel.goldIcon = new Sprite { name = "gold" };
        panel.completeIcon = Image(Make("Complete", go, 0, 0, false), "complete").gameObject;
        panel.claimButton = Button("ClaimButton", go, null);
        Text(Make("ClaimText", panel.claimButton.gameObject), "Claim").gameObject.AddComponent<LangugageTransSupport>();
        return go;
    }

    // ---- scene parts ----

    static Spot NewSpot(string name, GameObject parent, int id, float x, float y, bool fishing)
    {
        // Spots use yard coordinates, and the number label sits 0.6 units below the spot.
        GameObject go = Make(name, parent, x, y);
        Sprite(go, fishing ? "fishing_spot" : "spot");
        Spot spot = go.AddComponent<Spot>();
        spot.ID = id;
        spot.isFishingSpot = fishing;
        spot.catNumber = Make("Number", go, 0, -0.6f);
        spot.catNumber.AddComponent<TextMeshPro>();
        // Only fishing spots get a basket, placed at (0.6, -0.5) from the spot, and a
        // FishingSpotEconomy on the spot object that holds the basket's Basket component.
        if (fishing)
        {
            GameObject basket = Make("Basket", go, 0.6f, -0.5f);
            Sprite(basket, "basket");
            FishingSpotEconomy economy = go.AddComponent<FishingSpotEconomy>();
            economy.basket = basket.AddComponent<Basket>();
        }
        return spot;
    }

    /// <summary>
    /// A popup starts inactive. Its Animator calls DisableObject partway through the "Close" state,
    /// and PopupAnimation is told which states open and close it; openState is "Open" unless a
    /// caller passes another.
    /// </summary>
    static GameObject Popup(string name, GameObject parent, string openState = "Open")
    {
        GameObject go = Make(name, parent, 0, 0, false);
        Event(go.AddComponent<Animator>(), "Close", 0.25f, "DisableObject");
        PopupAnimation animation = go.AddComponent<PopupAnimation>();
        animation.EnableAnimation = openState;
        animation.DisableAniamtion = "Close";
        return go;
    }

    static Button CloseButton(string name, GameObject popup)
    {
        // The popup must have a PopupAnimation, which the Popup helper adds. Otherwise
        // GetComponent yields no component to take AnimationDisable from.
        return Button(name, popup, popup.GetComponent<PopupAnimation>().AnimationDisable);
    }

    /// <summary>
    /// The lines are copied into a new list in the given order. Both the Next and the Close buttons
    /// call story.Next.
    /// </summary>
    static GameObject Story(string name, GameObject parent, int id, params string[] lines)
    {
        GameObject go = Make(name, parent, 0, 0, false);
        StoryLine story = go.AddComponent<StoryLine>();
        story.ID = id;
        story.contents = new List<string>(lines);
        story.textContent = Text(Make(name + "Text", go), "");
        Button(name + "Next", go, story.Next);
        story.closeButton = Button(name + "Close", go, story.Next);
        return go;
    }

    /// <summary>
    /// A tutorial step is a hidden hand sprite with its hint as a child text. Callers decide when
    /// to show it.
    /// </summary>
    static GameObject Step(GameObject parent, string name, string hint)
    {
        GameObject go = Make(name, parent, 0, 0, false);
        Sprite(go, "hand");
        Text(Make(name + "Text", go), hint);
        return go;
    }

    /// <summary>
    /// The value text is two levels down, under an Amount object, next to the icon.
    /// </summary>
    static GameObject RewardPanel(string name, GameObject parent, string icon)
    {
        GameObject go = Make(name, parent, 0, 0, false);
        Image(Make(name + "Icon", go), icon);
        Text(Make(name + "Value", Make(name + "Amount", go)), "");
        return go;
    }

    // ---- the small helpers that make objects ----

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, params System.Type[] components)
    {
        // Components in the list are added when the object is created. For example, the HUD passes
        // typeof(RectTransform) to get that transform type.
        GameObject go = new GameObject(name, components);
        // Passing false keeps local values rather than world ones. The position below is set after
        // parenting, so x and y are always relative to the parent, or to the world for a root
        // object.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        // Objects made with active false start hidden along with their children, which is how
        // popups, badges and tutorial steps begin.
        go.SetActive(active);
        return go;
    }

    static Text Text(GameObject go, string text)
    {
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Image(GameObject go, string sprite)
    {
        Image image = go.AddComponent<Image>();
        // A null sprite name leaves the Image with no sprite, for images that are filled at run
        // time.
        if (sprite != null) image.sprite = new Sprite { name = sprite };
        return image;
    }

    static GameObject Sprite(GameObject go, string sprite)
    {
        // Each call makes a new Sprite that carries only a name, so objects given the same name
        // still get separate Sprite objects.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        return go;
    }

    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Make(name, parent);
        Button button = go.AddComponent<Button>();
        // Every button gets its own ButtonClickSound, and its PlaySound is added first, so the
        // sound comes before any other listener, including ones added later by callers.
        button.onClick.AddPersistentListener(go.AddComponent<ButtonClickSound>().PlaySound);
        // A null action leaves only the sound, for buttons whose real listener is added elsewhere
        // or not at all.
        if (onClick != null) button.onClick.AddPersistentListener(onClick);
        return button;
    }

    static void Event(Animator animator, string state, float time, string method)
    {
        // The event names an animator state, a time within that state and a method name. The same
        // state can hold several events, as in the opening's two states.
        animator.events.Add(new Animator.StateEvent { state = state, time = time, method = method });
    }
}
