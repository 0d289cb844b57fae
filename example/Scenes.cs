/*
 * Builds each scene as plain objects. Build picks a builder by scene name, and the builder creates
 * objects through the SceneKit helpers Obj, Many, Each and Label and assigns the fields the game
 * scripts read. FillEmptyFields then runs after every builder. Order matters inside a builder: a
 * field can only take an object made before it, and Garage's last pass fills MenuManager by object
 * name, so it must come after every named object exists. The counts at the top size arrays across
 * builders, so a car index means the same slot in the garage, the race and the summary.
 */
using System;
using System.Linq;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The game's three scenes, built from the real scripts with their references wired as the scene
/// files would, and values that make the game playable. No game logic lives here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// CarCount sizes the garage cars and their specs and the player, enemy and summary cars of the
    /// race. It also bounds the car ids in BossLevel.
    /// </summary>
    public const int CarCount = 14;
    public const int VinylCount = 12;
    public const int Levels = 5;
    /// <summary>
    /// The finish line is placed at this z.
    /// </summary>
    public const float TrackLength = 300;
    /// <summary>
    /// These three colours, amber, green and red, go to the race meter as its FillColors.
    /// </summary>
    public static readonly Color[] FillColors = { new Color(1, 0.8f, 0), Color.green, Color.red };

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Garage": Garage(); break;
            // The loader scene holds only the Loading object.
            case "Loader": Obj<Loading>("Loading"); break;
            case "Miami_Drag": Race(); break;
            // An unknown name throws before FillEmptyFields, so nothing is filled for it.
            default: throw new ArgumentException("no scene " + scene);
        }
        // This runs after the builder, so it sees every object that builder made.
        FillEmptyFields();
    }

    static void Garage()
    {
        Obj<ScheduleNotifications>("ScheduleNotifications");
        // Tags set here are what FindWithTag lookups match, as RaceCountdown does for Player and
        // Enemy.
        AudioManager audio = Obj<AudioManager>("AudioManager", tag: "AudioManager");
        // Both audio sources are children of the AudioManager object.
        audio.MusicSource = Obj<AudioSource>("MusicSource", audio.gameObject);
        audio.FXSource = Obj<AudioSource>("FXSource", audio.gameObject);
        // Seven clips, named FX0 to FX6, each half a second long.
        audio.FXClips = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "FX" + i, length = 0.5f }).ToArray();
        GameData data = Obj<GameData>("GameData");
        Obj<CreditManager>("CreditManager");
        Obj<AddManager>("AdManager", tag: "AdManager");
        Obj<OfferManager>("OfferManager");

        GameObject garage = Obj("Garage3D");
        GameObject turntable = Obj<RotateTransform>("Turntable", garage).gameObject;
        // Fourteen Car objects sit under Turntable and fourteen CarSpecs objects at the root. Car
        // fills spec i with the values for index i, so every array here needs CarCount entries.
        GameObject[] cars = Many("Car", CarCount, turntable);
        GameObject[] specObjects = Many("CarSpecs", CarCount, null, true);
        CarSpecs[] specs = Each<CarSpecs>(specObjects);
        for (int i = 0; i < CarCount; i++) Car(specs[i], i);
        CarsManager carsManager = Obj<CarsManager>("CarsManager", tag: "CarManager");
        // CarsManager and CarManager get the same array instances, so a change made through one is
        // seen through the other.
        carsManager.cars_specs = specs;
        carsManager.Cars = cars;
        CarManager carManager = Obj<CarManager>("CarManager");
        carManager.CarInUse = cars;
        carManager.CarSpecs = specObjects;
        MyBossSpecifications[] levels = Each<MyBossSpecifications>(Many("BossLevel", Levels, null, true, 1));
        // Levels are numbered from 1: the first BossLevel object gets LevelID 1.
        for (int i = 0; i < Levels; i++) BossLevel(levels[i], i + 1);
        OponentsManager oponents = Obj<OponentsManager>("OponentsManager");

        Obj("Rig_Cam");
        Obj("Menu_Cam");
        TopBar();
        MenuManager menu = Obj<MenuManager>("MenuManager", tag: "MenuManager");
        GameObject menues = Obj("Menues");

        GameObject main = Obj("MainMenu", menues, false);
        MyBehaviour mainPanel = Panel(main, true);
        // Each enum value's name becomes the button's object name, such as Race, Cutomize or
        // BossRace.
        foreach (GameButtonBehaviour.MyButton kind in new[] { GameButtonBehaviour.MyButton.Race, GameButtonBehaviour.MyButton.Cutomize, GameButtonBehaviour.MyButton.MyCar, GameButtonBehaviour.MyButton.Upgrade, GameButtonBehaviour.MyButton.PurchaseCar, GameButtonBehaviour.MyButton.BossRace })
        {
            GameButtonBehaviour button = Button(kind.ToString(), mainPanel.MyContents, kind);
            // Every main menu button points back at the MainMenu object.
            button.MyRtPrnt_MainMen = main;
        }

        // This needs the levels and oponents made above.
        RaceMenu(menues, levels, oponents);

        GameObject garageMenu = Obj("GarageMenu", menues, false);
        Panel(garageMenu, true);
        MyCarUpgradeMenu upgrades = Obj<MyCarUpgradeMenu>("CarUpgradeMenu", menues, false);
        // There are seven upgrade panels and seven tabs with MyIndex 0 to 6, so each tab index has
        // a panel at the same index.
        upgrades.Upgrades = Many("UpgradePanel", 7, upgrades.gameObject);
        for (int i = 0; i < 7; i++) Obj<UpgradeOnClick>("UpgradeTab" + i, upgrades.gameObject).MyIndex = i;

        GameObject dealer = Obj("PurchaseCarMenu", menues, false);
        // Two dealer slots: HondaCivic at index 0 costs 0, and Mustang at index 1 costs 5000.
        Dealer(dealer, "HondaCivic", 0, 0);
        Dealer(dealer, "Mustang", 1, 5000);

        CarCustomizeMenu customize = Obj<CarCustomizeMenu>("CarCustomizeMenu", menues, false);
        Panel(customize.gameObject, true);
        customize.vinylIcons = Many("VinylIcon", VinylCount, customize.gameObject);
        customize.CarsColor = new[] { Color.red, Color.blue, Color.white, Color.black };
        // The vinyl colours run from (0, 1, 0.5) for i = 0 to (1, 0, 0.5) for i = 11, one per
        // vinyl.
        customize.VinylColor = Enumerable.Range(0, VinylCount).Select(i => new Color(i / 11f, 1 - i / 11f, 0.5f)).ToArray();

        GameObject more = Obj("MoreSubMenu", menues, false);
        GameObject options = Obj("OptionsSubMenu", menues, false);
        // The four sound icons start inactive.
        foreach (string icon in new[] { "MusicOn", "MusicOff", "SoundOn", "SoundOff" }) Obj(icon, options, false);
        GameObject stats = Obj("LocalStatMenu", menues, false);
        data.DistanceTravelLabel = Label("DistanceTravel", stats);
        data.CarsCollectedLabel = Label("CarsCollected", stats);

        // These popups are root objects that start inactive.
        foreach (string popup in new[] { "HireMechanicPopUp", "QuitGamePopUp", "UpgradeReqPopUp", "ChangeCarPopUp" })
            Obj(popup, null, false);
        GameObject noCoins = Obj("OutOfCOinsPopUp", null, false);
        Panel(noCoins, false);
        // Each close button's MyRootParent is the popup it sits in.
        Obj<SimpleBackButton>("OutOfCoinsClose", noCoins).MyRootParent = noCoins;
        Obj<FreeRewardbehaviour>("QuickBoostFreeReward", noCoins);
        GameObject noSilver = Obj("OutofSilverCoinPopUp", null, false);
        Panel(noSilver, false);
        Obj<SimpleBackButton>("OutOfSilverClose", noSilver).MyRootParent = noSilver;
        GameObject boost = Obj("QuickBoostPopUp", null, false);
        Panel(boost, false);
        QuickBoostButtonBehaviour boostButton = Obj<QuickBoostButtonBehaviour>("QuickBoost3Races", boost);
        boostButton.MyRootParent = boost;
        // The quick boost button is set to 5 gold coins and 3 races.
        boostButton.MyGoldCOins = 5;
        boostButton.MyRacesPowerUp = 3;
        RewardPopUp();
        // Two exchange menus, gold and silver, each with two offers.
        Exchange("GoldExchangeMenu", true);
        Exchange("SilverExchangeMenu", false);

        GameObject firstRun = Obj("FirstRun", null, false);
        GameObject firstTime = Obj("FirstTime", firstRun, false);
        // The intro label starts with its UILabel and TypewriterEffect disabled, and its
        // DelayScript holds ShowMe and a delay of 1.
        DelayScript intro = Label("FirstTimeText", firstTime).gameObject.AddComponent<DelayScript>();
        intro.GetComponent<UILabel>().enabled = false;
        intro.gameObject.AddComponent<TypewriterEffect>().enabled = false;
        intro.ShowMe = Obj("ShowMe", firstTime);
        intro.delay = 1;
        Obj("Failed", firstRun, false);
        Obj("Assistant_1st_Menu", null, false);

        // Every public GameObject field of MenuManager that is still null is set to the object
        // with the same name, such as RaceMenu. FindAny gives null on no match, so such a field
        // stays null. This pass needs every menu created above it.
        foreach (var field in typeof(MenuManager).GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(menu) == null)
                field.SetValue(menu, EngineHost.FindAny(field.Name));
        // No object is named MenuRace, so after the pass it is set to the same object as RaceMenu.
        menu.MenuRace = menu.RaceMenu;
    }

    /// <summary>A panel that MyBehaviour swaps out; its contents are a child object.</summary>
    static MyBehaviour Panel(GameObject go, bool isToDisplay)
    {
        MyBehaviour panel = go.AddComponent<MyBehaviour>();
        // The contents child is named after the panel, for example MainMenuContents.
        panel.MyContents = Obj(go.name + "Contents", go);
        panel.isToDisplay = isToDisplay;
        return panel;
    }

    static GameButtonBehaviour Button(string name, GameObject parent, GameButtonBehaviour.MyButton kind)
    {
        GameButtonBehaviour button = Obj<GameButtonBehaviour>(name, parent);
        button.mybutton = kind;
        // The icon child carries an Animation and becomes MyParent. The FX child starts inactive.
        button.MyParent = Obj(name + "Icon", button.gameObject);
        button.MyParent.AddComponent<Animation>();
        button.ButtonFX = Obj(name + "FX", button.gameObject, false);
        // Every button gets a ClickAudio set to MyAudio.Click.
        button.gameObject.AddComponent<ClickAudio>().myaudio = MyAudio.Click;
        return button;
    }

    static void Car(CarSpecs car, int i)
    {
        car.CarName = "Car" + (i + 1);
        // Integer division groups the fourteen cars by five. Indexes 0 to 4 get level 1 and class
        // 0, 5 to 9 get level 2 and class 1, and 10 to 13 get level 3 and class 2.
        car.CarLevel = 1 + i / 5;
        car.carclass = (CarSpecs.CarClass)(i / 5);
        car.mymaterial = new Material { name = car.CarName };
        // Price, score and power grow with the index. Car1 costs 0 with score 20 and power 100;
        // Car14 costs 65000 with score 150 and power 230.
        car.Price = 5000 * i;
        car.C_Car_Score = 20 + 10 * i;
        car.StockPower_Value = 100 + 10 * i;
        car.StockeWeight_Value = 50;
        car.StockGrip_Value = 40;
        car.StockGear_Value = 30;
        car.StockColor = Color.white;
        car.myTextures = Enumerable.Range(0, VinylCount).Select(v => new Texture { name = car.CarName + "Vinyl" + v }).ToArray();
        car.isVinylPurchased = new bool[VinylCount];
        // Vinyls 8 to 11 are pro and cost 5 times their index (40 to 55). The others cost 500
        // times theirs (0 to 3500). Rewards are 100 plus 25 times the index, so 100 to 375.
        car.isProVinyl = Enumerable.Range(0, VinylCount).Select(v => v >= 8).ToArray();
        car.VinylsColorID = new int[VinylCount];
        car.VinylCost = Enumerable.Range(0, VinylCount).Select(v => v >= 8 ? 5 * v : 500 * v).ToArray();
        car.RewardMoney = Enumerable.Range(0, VinylCount).Select(v => 100 + 25 * v).ToArray();
    }

    /// <summary>
    /// Ten names, one per opponent slot.
    /// </summary>
    static readonly string[] RideNames = { "Street Cruiser", "Night Runner", "Red Comet", "Blue Arrow", "Iron Horse", "Ghost Line", "Storm Rider", "Silver Bolt", "Black Widow", "King Cobra" };

    static void BossLevel(MyBossSpecifications level, int id)
    {
        level.LevelID = id;
        // The five opponents fill the ten slots twice, in the same order.
        level.oponent1 = Oponent.BillTiger;
        level.oponent2 = Oponent.BanjyOcean;
        level.oponent3 = Oponent.MimiAurelia;
        level.oponent4 = Oponent.RyoYuuki;
        level.oponent5 = Oponent.SamHeshers;
        level.oponent6 = Oponent.BillTiger;
        level.oponent7 = Oponent.BanjyOcean;
        level.oponent8 = Oponent.MimiAurelia;
        level.oponent9 = Oponent.RyoYuuki;
        level.oponent10 = Oponent.SamHeshers;
        level.OponentsID = new int[10];
        level.OponentsName = new string[10];
        // Every level gets the same RideNames array, so editing one level's names changes them
        // all.
        level.OponentsRideName = RideNames;
        // Ride levels rise 50 per level and 5 per slot: level 1 gives 20 to 65, and level 5 gives
        // 220 to 265.
        level.OponentRidelvl = Enumerable.Range(0, 10).Select(i => 20 + 50 * (id - 1) + 5 * i).ToArray();
        level.OponentsAge = new int[10];
        level.OponentsProfession = new string[10];
        level.OponentsDriveStyle = new string[10];
        level.OponentsStrenght = new string[10];
        // Rewards are 1000 per level id plus 100 per slot, so level 2 gives 2000 to 2900.
        level.RaceReward = Enumerable.Range(0, 10).Select(i => 1000 * id + 100 * i).ToArray();
        // Car ids move up by 5 per level and wrap at CarCount. Level 3 gives 10, 11, 12, 13, then
        // 0, 1 and on up to 5.
        level.CarsId = Enumerable.Range(0, 10).Select(i => (5 * (id - 1) + i) % CarCount).ToArray();
        level.BossFightsBeat = new bool[10];
        level.OponenetsBeat = new bool[10];
        level.ChalangeStrings = new string[10];
    }

    static void TopBar()
    {
        // The top bar is a root object that starts inactive.
        TopBarBeahviour bar = Obj<TopBarBeahviour>("TopBar", null, false);
        bar.PlayerCarNameLabel = Label("PlayerCarName", bar.gameObject).gameObject;
        bar.PlayerCarScoreLabel = Label("PlayerCarScore", bar.gameObject).gameObject;
        // One level selection object per level.
        bar.levelselection = Many("Level", Levels, bar.gameObject, false, 1);
        bar.CoinsLabel = Label("Coins", bar.gameObject);
        bar.GoldCoinsLabel = Label("GoldCoins", bar.gameObject);
        bar.GoldNotification = Obj("GoldNotification", bar.gameObject, false, "Gold");
        // isTopBar sets this free reward button apart from the one in the out-of-coins popup.
        Obj<FreeRewardbehaviour>("FreeRewardButton", bar.gameObject).isTopBar = true;
        Obj("MoreSubMenuButton", bar.gameObject);
    }

    static void RaceMenu(GameObject menues, MyBossSpecifications[] levels, OponentsManager oponents)
    {
        RaceMenuBehaviour race = Obj<RaceMenuBehaviour>("RaceMenu", menues, false);
        // MyBehaviour is added directly rather than through Panel, so the contents child is named
        // RaceMenuComponents and isToDisplay keeps its default.
        MyBehaviour racePanel = race.gameObject.AddComponent<MyBehaviour>();
        racePanel.MyContents = Obj("RaceMenuComponents", race.gameObject);
        GameObject sub = Obj("RaceSubMenu", race.gameObject);
        race.StreetRaceMenu = Obj("StreetRaceMenu", sub, false);
        // Five labels, Season1Ranking to Season5Ranking, sit under the street race menu.
        race.SeasonsRanking = Enumerable.Range(1, Levels).Select(i => Label("Season" + i + "Ranking", race.StreetRaceMenu)).ToArray();
        race.RankingRaceMenu = Obj("RankingMenu", sub, false);
        race.RankingLabel = Label("Ranking", race.RankingRaceMenu);
        Obj("MostwantedMenu", sub, false);
        // The races-left label lives in a root popup, not under the race menu.
        race.Racesleft = Label("Racesleft", Obj("PowerAlreadyActivatedPopUp", null, false));

        var kinds = new[] { GameButtonBehaviour.MyButton.StreetRace, GameButtonBehaviour.MyButton.RankingRace, GameButtonBehaviour.MyButton.MostWanted, GameButtonBehaviour.MyButton.BossRace, GameButtonBehaviour.MyButton.QuickBoost };
        // Names line up with kinds by index. BossFight gives this BossRace button a different name
        // from the main menu's BossRace button.
        string[] names = { "StreetRace", "RankingRace", "MostWanted", "BossFight", "QuickBoost" };
        race.RaceMenuButtons = new GameButtonBehaviour[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            GameButtonBehaviour button = Button(names[i], racePanel.MyContents, kinds[i]);
            button.isRaceMenu = true;
            // The first three buttons (street, ranking and most wanted) take double clicks. myID
            // is the index, 0 to 4.
            button.isDoubleClick = i < 3;
            button.myID = i;
            race.RaceMenuButtons[i] = button;
        }
        for (int i = 0; i < 3; i++)
            race.RaceMenuButtons[i].MyNeighbours = race.RaceMenuButtons.Take(3).Where((b, k) => k != i).Select(b => b.MyParent).ToArray();

        BossRaceSubMenuBehaviour boss = Obj<BossRaceSubMenuBehaviour>("BossRaceMenu", menues, false);
        boss.submenus = Submenus.PreRaceMenu;
        // The boss menu and the opponent lock hold the same levels array.
        boss.MyLevel_Details = levels;
        race.BossBattleMenu = boss.gameObject;
        OponentLockBehaviour locks = Obj<OponentLockBehaviour>("OponentLock", boss.gameObject);
        locks.OponentsLevelSpecification = levels;
        // Five stages of five opponents each.
        GameObject[][] stages = Enumerable.Range(1, 5).Select(s => Many("Stage" + s + "Oponent", 5, locks.gameObject)).ToArray();
        locks.Stage1_Oponents = stages[0];
        locks.Stage2_Oponents = stages[1];
        locks.Stage3_Oponents = stages[2];
        locks.Stage4_Oponents = stages[3];
        locks.Stage5_Oponents = stages[4];
        locks.Stage_OponentMainAvatar = Many("MainAvatar", 5, locks.gameObject);
        // Ten entries each for the lock, pointer and completed markers.
        locks.Stages_Lock = Many("StageLock", 10, locks.gameObject);
        locks.Stages_Pointer = Many("StagePointer", 10, locks.gameObject);
        locks.Stages_Completed = Many("StageCompleted", 10, locks.gameObject);
        locks.OponentsID = new int[5];

        GameObject criminalMenu = Obj("CriminalMenu", race.gameObject, false);
        CriminalDetails[] criminals = Each<CriminalDetails>(Many("Criminal", 3, criminalMenu, true, 1));
        for (int i = 0; i < criminals.Length; i++)
        {
            criminals[i].myID = i + 1;
            criminals[i].myReward = 2000 * (i + 1);
            // The criminals form a chain: 1 leads to 2, 2 leads to 3, and the last leads to none.
            // Their ids are 1 to 3 and their rewards 2000, 4000 and 6000.
            criminals[i].next_criminal = i + 1 < criminals.Length ? criminals[i + 1] : null;
            criminals[i].MyDataSetter = criminals[i].gameObject.AddComponent<CriminalDataSetter>();
            // Each CriminalDataSetter points back at the criminal that owns it.
            criminals[i].MyDataSetter.criminal = criminals[i];
        }
        oponents.Criminals = criminals;
    }

    static void Dealer(GameObject dealer, string car, int index, int price)
    {
        CarLocked slot = Obj<CarLocked>(car, dealer);
        slot.CarName = car;
        slot.myCarIndex = index;
        slot.CarPrice = price;
        slot.Body = new Material { name = car + "Body" };
        slot.Colors = new[] { Color.red, Color.blue, Color.black };
        slot.SelectButton = Obj(car + "Select", slot.gameObject, false);
        // The select and buy buttons call the slot's own methods through UIButton.onClick, and
        // each button holds its label.
        slot.SelectButton.AddComponent<UIButton>().onClick = slot.SelectCar;
        slot.BuyButton = Obj(car + "Buy", slot.gameObject, false);
        slot.BuyButton.AddComponent<UIButton>().onClick = slot.Buy;
        slot.SelectLabel = Label(car + "SelectLabel", slot.SelectButton);
        slot.PriceLabel = Label(car + "Price", slot.BuyButton);
    }

    static void RewardPopUp()
    {
        VideoAddReviewPopUp popup = Obj<VideoAddReviewPopUp>("VideoAddViewPopUp", null, false);
        // The reward menu and the collected menu both sit under MyContent; the collected menu
        // starts inactive.
        popup.MyContent = Obj("RewardContent", popup.gameObject);
        popup.RewardMenu = Obj("RewardMenu", popup.MyContent);
        popup.RewardCollectedMenu = Obj("RewardCollectedMenu", popup.MyContent, false);
        popup.CoinLabel = Label("RewardCoins", popup.RewardCollectedMenu);
        popup.GoldRewardButton = Obj("GoldRewardButton", popup.RewardMenu);
        // The gold and silver buttons call the popup's video methods.
        popup.GoldRewardButton.AddComponent<UIButton>().onClick = popup.ShowGoldRewardVideo;
        popup.SilverRewardButton = Obj("SilverRewardButton", popup.RewardMenu);
        popup.SilverRewardButton.AddComponent<UIButton>().onClick = popup.ShowSilverRewardVideo;
    }

    static void Exchange(string name, bool isGold)
    {
        GameObject menu = Obj(name, null, false);
        for (int i = 1; i <= 2; i++)
        {
            // Offer names swap ExchangeMenu for Offer, giving GoldOffer1 and GoldOffer2. Offer i
            // holds 10 times i gold and 1000 times i silver.
            MyOffer offer = Obj<MyOffer>(name.Replace("ExchangeMenu", "Offer") + i, menu);
            offer.isGoldExchange = isGold;
            offer.Gold = 10 * i;
            offer.silver = 1000 * i;
        }
    }

    static void Race()
    {
        // The race scene builds its own AdManager with the same tag.
        Obj<AddManager>("AdManager", tag: "AdManager");
        GameObject finish = Obj("FinishLine");
        finish.transform.position = new Vector3(0, 0, TrackLength);

        // Tagged Player, so RaceCountdown can find it.
        FF_DragCarController player = Obj<FF_DragCarController>("Player", tag: "Player");
        // Five gear speeds, one per gear of MaxGears below. The enemy's speeds are 2 lower each.
        player.GearSpeed = new[] { 12, 16, 20, 24, 28 };
        player.BrakePower = 20;
        player.FinisObj = finish.transform;
        player.Anim = Obj("PlayerAnim", player.gameObject);
        player.Anim.AddComponent<Animation>();
        ScrollCarEnv reflections = Obj<ScrollCarEnv>("CarBody", player.gameObject);
        reflections.CarBody = reflections.gameObject.AddComponent<Renderer>();
        reflections.isMove = true;
        reflections.speed = 1;
        Obj<UVAnimation>("Flame", player.gameObject).mat = new Material { name = "Flame" };

        FF_DragAIController enemy = Obj<FF_DragAIController>("Enemy", tag: "Enemy");
        // The enemy starts 4 units to the side along x.
        enemy.transform.position = new Vector3(4, 0, 0);
        enemy.GearSpeed = new[] { 10, 14, 18, 22, 26 };
        enemy.BrakePower = 20;
        enemy.isEasy = true;
        enemy.FinisObj = finish.transform;
        enemy.Anim = Obj("EnemyAnim", enemy.gameObject);
        enemy.Anim.AddComponent<Animation>();
        enemy.Wheeles = Many("Wheel", 4, enemy.gameObject, true);
        foreach (GameObject wheel in enemy.Wheeles) wheel.AddComponent<Animation>();
        EnemyMeterScript enemyMeter = Obj<EnemyMeterScript>("EnemyMeter");
        // The enemy controller and the enemy meter share one sprite, which starts a quarter full.
        enemy.GasFill = enemyMeter.GasFill = Obj<UISprite>("EnemyGasFill", enemyMeter.gameObject);
        enemyMeter.GasFill.fillAmount = 0.25f;

        MeterScript meter = Obj<MeterScript>("Meter");
        // The meter's sprite also starts a quarter full and is shared with the car audio below.
        meter.GasFill = Obj<UISprite>("GasFill", meter.gameObject);
        meter.GasFill.fillAmount = 0.25f;
        meter.FillColors = FillColors;
        // Three shift labels, Early, Perfect and Late, start inactive.
        meter.ShiftUI = new[] { "Early", "Perfect", "Late" }.Select(s => Obj(s, meter.gameObject, false)).ToArray();
        meter.Launch_Zone = Obj("Launch_Zone", meter.gameObject);
        meter.End_Zone = Obj("End_Zone", meter.gameObject, false);
        FF_ShiftGear gear = Obj<FF_ShiftGear>("GearButton");
        // This collider lets Program's tap check pass, since a collider starts enabled.
        gear.gameObject.AddComponent<BoxCollider>();
        // The gear button starts in gear 1 of 5 with a 0.3 second shift delay.
        gear.currentGear = 1;
        gear.MaxGears = 5;
        gear.shiftDelay = 0.3f;
        meter.GearButton = gear.gameObject;
        GearEffect shake = gear.gameObject.AddComponent<GearEffect>();
        // The shake plays the CamShift animation on a CamTarget object.
        shake.CamTarget = Obj("CamTarget").transform;
        shake.CamTarget.gameObject.AddComponent<Animation>();
        shake.anims = new[] { "CamShift" };
        Obj<GasPedal>("GasPedal");
        FF_CarAudio engine = Obj<FF_CarAudio>("CarAudio");
        engine.EngineSource = engine.gameObject.AddComponent<AudioSource>();
        engine.GasFill = meter.GasFill;

        CarActivator players = Obj<CarActivator>("PlayerCars");
        players.Cars = Many("PlayerCar", CarCount, players.gameObject);
        players.CopCars = Many("CopCar", 3, players.gameObject);
        players.Cinematics = Obj("Cinematics", players.gameObject);
        players.Cinematics.AddComponent<Animation>();
        CarActivator enemies = Obj<CarActivator>("EnemyCars");
        enemies.isAI = true;
        enemies.Cars = Many("EnemyCar", CarCount, enemies.gameObject);
        // Enemy cars and cop cars get customization data; isCop is true only for the three cop
        // cars.
        foreach (GameObject car in enemies.Cars.Concat(players.CopCars))
        {
            GetCustomizationData paint = car.AddComponent<GetCustomizationData>();
            paint.isCop = players.CopCars.Contains(car);
            paint.CarsColours = new[] { Color.red, Color.blue, Color.white };
            paint.Vinyls = Enumerable.Range(0, 3).Select(v => new Texture { name = car.name + "Vinyl" + v }).ToArray();
            paint.myMaterial = new Material { name = car.name };
        }

        Summary summary = Obj<Summary>("Summary", null, false);
        // The summary starts inactive, and the player controller holds it.
        player.SummaryScreen = summary.gameObject;
        summary.PlayerCars = Many("SummaryCar", CarCount, summary.gameObject);
        summary.CopCars = Many("SummaryCopCar", 3, summary.gameObject);
        summary.RewardCoinsGO = Many("RewardCoins", 3, summary.gameObject);
        summary.VinylReward = Reward(summary, "VinylReward", ScoreType.Vinyl);
        summary.RaceReward = Reward(summary, "RaceReward", ScoreType.RaceReward);
        summary.PerfectShift = Reward(summary, "PerfectShift", ScoreType.PerfectShift);
        summary.PerfectStart = Reward(summary, "PerfectStart", ScoreType.PerfectStart);
        summary.GoldReward = Reward(summary, "GoldReward", ScoreType.GoldReward);
        summary.OverallReward = Reward(summary, "OverallReward", ScoreType.OverAll);
        // Only the overall reward gets a coin clip and an AudioSource.
        GetPrice overall = summary.OverallReward.GetComponent<GetPrice>();
        overall.clip = new AudioClip { name = "Coin", length = 0.3f };
        overall.gameObject.AddComponent<AudioSource>();

        // This is made last, after both tagged cars exist.
        Obj<RaceCountdown>("Countdown");
    }

    static UILabel Reward(Summary summary, string name, ScoreType type)
    {
        // Each reward label starts at "0" and gets a GetPrice with the given type and a
        // half-second delay.
        UILabel label = Label(name, summary.gameObject, "0");
        GetPrice price = label.gameObject.AddComponent<GetPrice>();
        price.ScoreType = type;
        price.mydelay = 0.5f;
        return label;
    }
}

/// <summary>
/// The engine's part of the race: three seconds after the scene starts, the start signal goes to
/// both cars.
/// </summary>
public class RaceCountdown : MonoBehaviour
{
    /// <summary>
    /// Only Race creates this object, so the Player and Enemy tags it looks up exist in that scene.
    /// </summary>
    System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(3);
        GameObject.FindWithTag("Player").SendMessage("EnableControls");
        GameObject.FindWithTag("Enemy").SendMessage("EnableControls");
    }
}
