/*
 * Drives the game's menu screens by switching panels, cameras and popups on and off. In Awake it
 * loads audio flags from the tagged AudioManager and reads PlayerPrefs keys, then picks the
 * opening screen: the first-run screens, the assistant intro, the race menu or the main menu.
 * Every later transition records where the player is in currentmenuindex, and BackButton reads
 * that value to undo one step. recentmenuindex keeps a screen to return to after the quit prompt
 * or the reward popup. Static MissionManager fields carry state across scene loads in both
 * directions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Whatever is assigned here is replaced in Awake by the component on the object tagged
    /// "AudioManager".
    /// </summary>
    public AudioManager audiomanager;
    /// <summary>
    /// Paired on/off icons; each pair is kept mutually exclusive, with exactly one of the two
    /// active, by Awake, FxTweak and MusicTweak.
    /// </summary>
    public GameObject MusicOn, MusicOff, SoundOn, SoundOff;
    public GameData datamanager;
    public CarsManager carmanager;
    public OponentsManager oponentmanager;
    public GameObject Rig_Cam,Menu_Cam, Menues, Assistant_1st_Menu, MainMenu, PurchaseCarMenu, CarUpgradeMenu, MenuRace, GarageMenu, CarCustomizeMenu, 
        TopBar, MoreSubMenu, OptionsSubMenu, LocalStatMenu, GoldExchangeMenu, SilverExchangeMenu, FreeRewardButton, MoreSubMenuButton, 
        HireMechanicPopUp, OutOfCOinsPopUp, PowerAlreadyActivatedPopUp, QuitGamePopUp, VideoAddViewPopUp, OutofSilverCoinPopUp, QuickBoostPopUp, UpgradeReqPopUp, ChangeCarPopUp,
        RaceMenu, RaceMenuComponents, RaceSubMenu, BossRaceMenu, StreetRaceMenu, RankingMenu, MostwantedMenu, CriminalMenu;
    /// <summary>
    /// currentmenuindex is the screen BackButton undoes from. recentmenuindex is the screen the
    /// atRewardMenu case reopens, and a few paths set it as a return target.
    /// </summary>
    public MenuIndex currentmenuindex, recentmenuindex;
    public bool isFirstRun;
    public GameObject FirstRun;
    public bool isFailed;
    public GameObject Failed, FirstTime;
    /// <summary>
    /// Copies of the AudioManager flags, taken once in Awake and then flipped locally by the toggle
    /// methods.
    /// </summary>
    public bool isFX, isMusic;
    public int Sch_Noti_Delay;
    public ScheduleNotifications Sch_Notifications;

    void Awake()
    {
        // Both cameras start off so that each branch below only has to switch on the one it needs.
        Rig_Cam.SetActive(false);
        Menu_Cam.SetActive(false);

        audiomanager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

        isFX = audiomanager.isFX;
        isMusic = audiomanager.isMusic;
        if (isFX)
        {
            SoundOff.SetActive(false);
            SoundOn.SetActive(true);
        }
        else
        {
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }
        if (isMusic)
        {
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
        }
        else
        {
            MusicOn.SetActive(false);
            MusicOff.SetActive(true);
        }
        // Music starts playing whatever isMusic holds; the call itself goes to audiomanager.
        audiomanager.PlayMusic();
        // A missing key is written as 1, so a fresh install is treated as a first run. A stored 0
        // marks a player past the first-run flow.
        if (PlayerPrefs.HasKey("isFirstRun"))
        {
            if (PlayerPrefs.GetInt("isFirstRun") == 1)
            {
                isFirstRun = true;
            }
            else
            {
                isFirstRun = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("isFirstRun", 1);
            isFirstRun = true;
        }
       
        // Unlike isFirstRun, a missing failed flag defaults to 0, so a first run shows FirstTime
        // rather than Failed.
        if (PlayerPrefs.HasKey("isFirstRunFailed"))
        {
            if (PlayerPrefs.GetInt("isFirstRunFailed") == 1)
            {
                isFailed = true;
            }
            else
            {
                isFailed = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("isFirstRunFailed", 0);
            isFailed = false;
        }
        // First run: the FirstRun root is shown with one child, Failed if an earlier tutorial race
        // was recorded as failed and FirstTime otherwise, under the menu camera.
        if (isFirstRun)
        {
            FirstRun.SetActive(true);
            if (isFailed)
            {
                Failed.SetActive(true);
                Menu_Cam.SetActive(true);
            }
            else
            {
                FirstTime.SetActive(true);
                Menu_Cam.SetActive(true);
            }
        }
        // Past the first run, the isAssistantAppeared key decides between the assistant intro
        // (missing or 0) and the normal menus (any other value).
        if (!isFirstRun)
        {
            if (PlayerPrefs.HasKey("isAssistantAppeared"))
            {
                if (PlayerPrefs.GetInt("isAssistantAppeared") == 0)
                {
                    TopBar.SetActive(false);
                    Menu_Cam.SetActive(true);
                    Rig_Cam.SetActive(false);
                    Assistant_1st_Menu.SetActive(true);
                    // Car 0 in cars_specs is bought and refreshed while the assistant is shown, so
                    // the player owns it before ToGarage opens the garage.
                    carmanager.cars_specs[0].PurchaseCar();
                    carmanager.cars_specs[0].RefreshData();
                    // SendMessage calls DelayNotificationRead by name on the components of
                    // Sch_Notifications' GameObject.
                    Sch_Notifications.SendMessage("DelayNotificationRead");
                }
                else
                {
                    // MissionManager.isRacemenu is a static flag that survives scene loads; when
                    // it is set, the menu reopens on the race screen instead of the main menu.
                    if (MissionManager.isRacemenu)
                    {
                        StartCoroutine(DelayMenu());
                    }
                    else
                    {
                        MainMenu.SetActive(true);
                        currentmenuindex = MenuIndex.atMainMenu;
                        recentmenuindex = MenuIndex.atMainMenu;
                        TopBar.SetActive(true);
                        Menu_Cam.SetActive(false);
                        Rig_Cam.SetActive(false);
                        Sch_Notifications.SendMessage("DelayNotificationRead");
                    }
                }
            }
            else
            {
                // The key is created as 0 here, so the assistant also appears on later launches
                // until ToGarage writes 1.
                PlayerPrefs.SetInt("isAssistantAppeared", 0);
                Assistant_1st_Menu.SetActive(true);
                TopBar.SetActive(false);
                Menu_Cam.SetActive(true);
                Rig_Cam.SetActive(false);
                carmanager.cars_specs[0].PurchaseCar();
                carmanager.cars_specs[0].RefreshData();
            }
        }
    }

    /// <summary>
    /// Opens the race menu after a short wait, with the street race panel focused. It then clears
    /// MissionManager.isRacemenu so the next menu load falls back to the main menu.
    /// </summary>
    public IEnumerator DelayMenu()
    {
        Rig_Cam.SetActive(false);
        Menu_Cam.SetActive(true);
        // WaitForSeconds suspends the coroutine for at least one frame. RaceMenu therefore becomes
        // active after the rest of the scene has run its first Awake and Start.
        yield return new WaitForSeconds(0.01f);
        {
            RaceMenu.SetActive(true);
            // MenuRace is read for its RaceMenuBehaviour here, while BackButton reads the same
            // component from RaceMenu.
            MenuRace.GetComponent<RaceMenuBehaviour>().StreetRaceMenuFocus();
            currentmenuindex = MenuIndex.atRaceMenu;
            recentmenuindex = MenuIndex.atRaceMenu;
            TopBar.SetActive(true);
            MissionManager.isRacemenu = false;
        }
    }

    /// <summary>
    /// Starts the scripted first-run race by loading the "Loader" scene, with Loading.Level naming
    /// the track scene to load next.
    /// </summary>
    public void PlayTutorialRace()
    {
        Loading.Level = "Miami_Drag";
        Application.LoadLevel("Loader");
        // These values are static MissionManager fields, so they survive the scene change that
        // LoadLevel starts. The numeric indices are used as they stand.
        MissionManager.RaceType = "FirstRun";
        MissionManager.isWin = true;
        MissionManager.PlayerIndex = 13;
        MissionManager.NitroStage = 1;
        MissionManager.EnemyIndex = 4;
    }

    /// <summary>
    /// Hides the sub-menus, exchange menus and popups listed here. MainMenu, RaceMenu, TopBar and
    /// both cameras are left as they are.
    /// </summary>
    public void DisableAllMenus()
    {
        PurchaseCarMenu.SetActive(false);
        CarUpgradeMenu.SetActive(false);
        MenuRace.SetActive(false);
        GarageMenu.SetActive(false);
        CarCustomizeMenu.SetActive(false);
        MoreSubMenu.SetActive(false);
        OptionsSubMenu.SetActive(false);
        LocalStatMenu.SetActive(false);
        GoldExchangeMenu.SetActive(false);
        SilverExchangeMenu.SetActive(false);
        FreeRewardButton.SetActive(false);
        MoreSubMenuButton.SetActive(false);
        HireMechanicPopUp.SetActive(false);
        OutOfCOinsPopUp.SetActive(false);
        PowerAlreadyActivatedPopUp.SetActive(false);
        QuitGamePopUp.SetActive(false);
        VideoAddViewPopUp.SetActive(false);
        OutofSilverCoinPopUp.SetActive(false);
        QuickBoostPopUp.SetActive(false);
    }

    /// <summary>
    /// Undoes one navigation step. Each case hides the current panel, shows its parent and stores
    /// the parent's index. An index with no case here leaves everything unchanged.
    /// </summary>
    public void BackButton()
    {
        switch (currentmenuindex)
        {
            // At the main menu, Back opens the quit prompt instead of leaving the screen. The main
            // menu is stored as the recent screen.
            case MenuIndex.atMainMenu:
                QuitGamePopUp.SetActive(true);
                Menu_Cam.SetActive(false);
                Rig_Cam.SetActive(false);
                recentmenuindex = MenuIndex.atMainMenu;
                break;
            case MenuIndex.atRaceMenu:
                RaceSubMenu.SetActive(false);
                RaceMenu.SetActive(false);
                MainMenu.SetActive(true);
                Menu_Cam.SetActive(false);
                Rig_Cam.SetActive(false);
                currentmenuindex = MenuIndex.atMainMenu;
                break;
            case MenuIndex.atGarageMenu:
                GarageMenu.SetActive(false);
                Rig_Cam.SetActive(false);
                carmanager.Dis_Cars();
                Menu_Cam.SetActive(false);
                Rig_Cam.SetActive(false);
                MainMenu.SetActive(true);
                currentmenuindex = MenuIndex.atMainMenu;
                break;
            // This case and the next two show MainMenu but store atRaceMenu, so a further Back
            // runs the atRaceMenu case.
            case MenuIndex.atCarUpgradeMenu:
                CarUpgradeMenu.SetActive(false);
                Menu_Cam.SetActive(false);
                Rig_Cam.SetActive(false);
                MainMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atPurchaseCarMenu:
                PurchaseCarMenu.SetActive(false);
                Rig_Cam.SetActive(false);
                carmanager.Dis_Cars();
                Menu_Cam.SetActive(false);
                MainMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atCustomizeMenu:
                // OnCustomizeBack runs while the customize panel is still active, before it is
                // hidden.
                CarCustomizeMenu.GetComponent<CarCustomizeMenu>().OnCustomizeBack();
                CarCustomizeMenu.SetActive(false);
                Rig_Cam.SetActive(false);
                carmanager.Dis_Cars();
                Menu_Cam.SetActive(false);
                MainMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atQuickBoost:
                QuickBoostPopUp.SetActive(false);
                RaceMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atBoostActivated:
                MenuRace.SetActive(true);
                PowerAlreadyActivatedPopUp.SetActive(false);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            // The out-of-coins popup opened from quick boost is handled in PopUpBackReindexing,
            // which also restores the index.
            case MenuIndex.atNoCoins_frm_Quickboost:
                PopUpBackReindexing();
                break;
            case MenuIndex.atRaceSubMenu:
                MostwantedMenu.SetActive(false);
                StreetRaceMenu.SetActive(false);
                RankingMenu.SetActive(false);
                RaceMenu.SetActive(false);
                MainMenu.SetActive(true);
                Menu_Cam.SetActive(false);
                Rig_Cam.SetActive(false);
                currentmenuindex = MenuIndex.atMainMenu;
                break;
            case MenuIndex.atStreetRaceMenu:
                StreetRaceMenu.SetActive(false);
                Menu_Cam.SetActive(false);
                Rig_Cam.SetActive(false);
                RaceMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atMostWantedMenu:
                MostwantedMenu.SetActive(false);
                RaceMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atRankingRaceMenu:
                RankingMenu.SetActive(false);
                RaceMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atPowerPreActivated:
                PowerAlreadyActivatedPopUp.SetActive(false);
                RaceMenu.SetActive(true);
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            // The _frm_ indices record the screen a panel was opened from, so Back returns there
            // instead of to the main menu.
            case MenuIndex.atGrg_frm_Cust:
                GarageMenu.SetActive(false);
                CarCustomizeMenu.SetActive(true);
                currentmenuindex = MenuIndex.atCustomizeMenu;
                break;
            case MenuIndex.atPur_frm_Cust:
                PurchaseCarMenu.SetActive(false);
                CarCustomizeMenu.SetActive(true);
                currentmenuindex = MenuIndex.atCustomizeMenu;
                break;
            case MenuIndex.atCust_frm_Grg:
                CarCustomizeMenu.GetComponent<CarCustomizeMenu>().OnCustomizeBack();
                CarCustomizeMenu.SetActive(false);
                GarageMenu.SetActive(true);
                currentmenuindex = MenuIndex.atGarageMenu;
                break;
            // Both exchange menus return to the video reward popup and set atRewardMenu. A second
            // Back then continues through that case to recentmenuindex.
            case MenuIndex.atSilverExch:
                SilverExchangeMenu.SetActive(false);
                VideoAddViewPopUp.SetActive(true);
                currentmenuindex = MenuIndex.atRewardMenu;
                break;
            case MenuIndex.atGoldExch:
                GoldExchangeMenu.SetActive(false);
                VideoAddViewPopUp.SetActive(true);
                currentmenuindex = MenuIndex.atRewardMenu;
                break;
            // Leaving the criminal view clears oponentmanager.isCriminalMenu and calls
            // ShowFileTimer before the Most Wanted panel is stored as the current screen.
            case MenuIndex.atCriminalMenu:
                CriminalMenu.SetActive(false);
                RaceSubMenu.SetActive(true);
                MostwantedMenu.SetActive(true);
                oponentmanager.isCriminalMenu = false;
                oponentmanager.ShowFileTimer();
                currentmenuindex = MenuIndex.atRaceSubMenu;
                break;
            case MenuIndex.atLocalStats:
                LocalStatMenu.SetActive(false);
                MainMenu.SetActive(true);
                currentmenuindex = MenuIndex.atMainMenu;
                MoreSubMenuButton.SetActive(true);
                break;
            // Closing the reward popup brings back the Menues root and the screen stored in
            // recentmenuindex. For example, with recentmenuindex at atGrg_frm_Cust, GarageMenu is
            // shown and currentmenuindex becomes atGarageMenu.
            case MenuIndex.atRewardMenu:
                VideoAddViewPopUp.SetActive(false);
                Menues.SetActive(true);
                currentmenuindex = recentmenuindex;
                // Concatenating with an empty string logs the enum member's name.
                Debug.Log("" + currentmenuindex);
                // Stored indices with no case here still become currentmenuindex, but no panel is
                // reactivated for them.
                switch (currentmenuindex)
                {
                    case MenuIndex.atMainMenu:
                        MainMenu.SetActive(true);
                        break;
                    case MenuIndex.atPurchaseCarMenu:
                        PurchaseCarMenu.SetActive(true);
                        break;
                    case MenuIndex.atCarUpgradeMenu:
                        CarUpgradeMenu.SetActive(true);
                        break;
                    case MenuIndex.atRaceMenu:
                        RaceMenu.SetActive(true);
                        break;
                    case MenuIndex.atRaceSubMenu:
                        BossRaceMenu.SetActive(true);
                        break;
                    case MenuIndex.atStreetRaceMenu:
                        StreetRaceMenu.SetActive(true);
                        break;
                    case MenuIndex.atMostWantedMenu:
                        MostwantedMenu.SetActive(true);
                        break;
                    case MenuIndex.atRankingRaceMenu:
                        RankingMenu.SetActive(true);
                        break;
                    case MenuIndex.atPowerPreActivated:
                        PowerAlreadyActivatedPopUp.SetActive(true);
                        break;
                    case MenuIndex.atGrg_frm_Cust:
                        GarageMenu.SetActive(true);
                        currentmenuindex = MenuIndex.atGarageMenu;
                        break;
                    case MenuIndex.atPur_frm_Cust:
                        PurchaseCarMenu.SetActive(true);
                        currentmenuindex = MenuIndex.atPurchaseCarMenu;
                        break;
                    // Both panels are activated and the index becomes plain atCustomizeMenu, so
                    // the next Back uses the atCustomizeMenu case rather than atCust_frm_Grg.
                    case MenuIndex.atCust_frm_Grg:
                        CarCustomizeMenu.SetActive(true);
                        GarageMenu.SetActive(true);
                        currentmenuindex = MenuIndex.atCustomizeMenu;
                        break;
                }
                break;
            // Back from the upgrade screen, or from the garage reached from a boss race, rebuilds
            // the boss race view through ShowBossRaceMenu and stores atBossRaceMenu.
            case MenuIndex.atUpg_frm_Race:
                Rig_Cam.SetActive(false);
                Menu_Cam.SetActive(true);
                CarUpgradeMenu.SetActive(false);
                RaceMenu.SetActive(true);
                RaceSubMenu.SetActive(false);
                BossRaceMenu.SetActive(true);
                StreetRaceMenu.SetActive(false);
                RaceMenu.GetComponent<RaceMenuBehaviour>().ShowBossRaceMenu();
                currentmenuindex = MenuIndex.atBossRaceMenu;
                break;
            // Returning from the boss race view to the race list hides the difficulty score panel
            // and sets focusedButtonID to 0 before FocusButton. The first race button is therefore
            // focused again.
            case MenuIndex.atBossRaceMenu:
                Rig_Cam.SetActive(false);
                Menu_Cam.SetActive(true);
                BossRaceMenu.SetActive(false);
                RaceSubMenu.SetActive(true);
                RaceMenu.GetComponent<RaceMenuBehaviour>().Diffi_Score_Prnt.SetActive(false);
                RaceMenu.GetComponent<RaceMenuBehaviour>().focusedButtonID = 0;
                RaceMenu.GetComponent<RaceMenuBehaviour>().FocusButton();
                currentmenuindex = MenuIndex.atRaceMenu;
                break;
            case MenuIndex.atGrg_frm_BossRace:
                carmanager.Dis_Cars();
                GarageMenu.SetActive(false);
                Rig_Cam.SetActive(false);
                Menu_Cam.SetActive(true);
                RaceMenu.SetActive(true);
                RaceSubMenu.SetActive(false);
                BossRaceMenu.SetActive(true);
                RaceMenu.GetComponent<RaceMenuBehaviour>().ShowBossRaceMenu();
                StreetRaceMenu.SetActive(false);
                currentmenuindex = MenuIndex.atBossRaceMenu;
                break;
            // Unlike atGrg_frm_BossRace, this case only reactivates RaceMenu and does not call
            // ShowBossRaceMenu, though it stores the same atBossRaceMenu index.
            case MenuIndex.atGrg_frm_RaceMenu:
                carmanager.Dis_Cars();
                GarageMenu.SetActive(false);
                Rig_Cam.SetActive(false);
                Menu_Cam.SetActive(true);
                RaceMenu.SetActive(true);
                currentmenuindex = MenuIndex.atBossRaceMenu;
                break;
        }
    }

    /// <summary>
    /// Restores the screen that opened a popup. Only the no-coins popup shown over quick boost is
    /// handled; any other index is left unchanged.
    /// </summary>
    public void PopUpBackReindexing()
    {
        switch (currentmenuindex)
        {
            case MenuIndex.atNoCoins_frm_Quickboost:
                // recentmenuindex is used as the screen to go back to, so it must have been set
                // when the no-coins popup was opened.
                currentmenuindex = recentmenuindex;
                QuickBoostPopUp.SetActive(false);
                // Deactivating and then reactivating QuickBoostPopUp makes Unity run its OnDisable
                // and OnEnable callbacks again.
                QuickBoostPopUp.SetActive(true);
                OutOfCOinsPopUp.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Delegates to Sch_Notifications.ReScheduleNow; nothing in this method hides the quit prompt
    /// or changes the menu index.
    /// </summary>
    public void QuitGame()
    {
        Sch_Notifications.ReScheduleNow();
    }

    /// <summary>
    /// Only the prompt is hidden; currentmenuindex still holds atMainMenu, so the next Back opens
    /// the prompt again.
    /// </summary>
    public void RejectQuitButton()
    {
        QuitGamePopUp.SetActive(false);
    }

    /// <summary>
    /// The More button and the More sub-menu are swapped as a pair, so only one of the two is
    /// visible at a time.
    /// </summary>
    public void MoreButtonPressed()
    {
        MoreSubMenuButton.SetActive(false);
        MoreSubMenu.SetActive(true);
    }

    public void MoreMenuBackPressed()
    {
        MoreSubMenu.SetActive(false);
        MoreSubMenuButton.SetActive(true);
    }

    /// <summary>
    /// The Options sub-menu opens inside the More flow, and OptionBackPressed reopens More.
    /// </summary>
    public void OptionPressed()
    {
        MoreSubMenu.SetActive(false);
        OptionsSubMenu.SetActive(true);
    }

    public void OptionBackPressed()
    {
        OptionsSubMenu.SetActive(false);
        MoreSubMenu.SetActive(true);
    }

    /// <summary>
    /// Both More and Options are collapsed and the More button restored before the external page
    /// opens. The menu is therefore in its base state when the player comes back.
    /// </summary>
    public void VisitFacebook()
    {
        MoreSubMenu.SetActive(false);
        OptionsSubMenu.SetActive(false);
        MoreSubMenuButton.SetActive(true);
        Application.OpenURL("https://web.facebook.com/ExampleStudio/");
    }

    public void VisitPlayStore()
    {
        MoreSubMenu.SetActive(false);
        OptionsSubMenu.SetActive(false);
        MoreSubMenuButton.SetActive(true);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    /// <summary>
    /// Hides the main menu and the More and Options controls, opens the stats panel and sets
    /// atLocalStats. The atLocalStats case in BackButton restores the More button.
    /// </summary>
    public void ShowLocalStats()
    {
        MainMenu.SetActive(false);
        MoreSubMenu.SetActive(false);
        MoreSubMenuButton.SetActive(false);
        OptionsSubMenu.SetActive(false);
        Rig_Cam.SetActive(false);
        Menu_Cam.SetActive(true);
        LocalStatMenu.SetActive(true);
        currentmenuindex = MenuIndex.atLocalStats;
        // The stats panel is active before datamanager.ShowLocalStats runs.
        datamanager.ShowLocalStats();
    }

    /// <summary>
    /// Ends the assistant intro. Writing isAssistantAppeared as 1 makes the next Awake skip the
    /// intro and go straight to the main or race menu.
    /// </summary>
    public void ToGarage()
    {
        PlayerPrefs.SetInt("isAssistantAppeared", 1);
        Assistant_1st_Menu.SetActive(false);
        Rig_Cam.SetActive(false);
        Menu_Cam.SetActive(true);
        carmanager.Dis_Cars();
        GarageMenu.SetActive(true);
        TopBar.SetActive(true);
        currentmenuindex = MenuIndex.atGarageMenu;
        // recentmenuindex is set to the main menu so the reward popup and the quit prompt have a
        // defined screen to return to.
        recentmenuindex = MenuIndex.atMainMenu;
        Sch_Notifications.SendMessage("DelayNotificationRead");
    }

    /// <summary>
    /// The AudioManager call comes first, and then the local flag and icons are flipped. They stay
    /// in step with audiomanager.isFX only while sound changes go through this method.
    /// </summary>
    public void FxTweak()
    {
        audiomanager.FxTweak();
        if (isFX)
        {
            isFX = false;
            SoundOff.SetActive(true);
            SoundOn.SetActive(false);
        }
        else
        {
            isFX = true;
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern as FxTweak: the local isMusic copy is flipped instead of being reread from
    /// audiomanager.
    /// </summary>
    public void MusicTweak()
    {
        audiomanager.MusicTweak();
        if (isMusic)
        {
            isMusic = false;
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
        }
        else
        {
            isMusic = true;
            MusicOn.SetActive(true);
            MusicOff.SetActive(false);
        }
    }
}
