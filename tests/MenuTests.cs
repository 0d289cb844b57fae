/*
 * Drives the garage menu scene through MenuManager, button clicks and PlayerPrefs. Each case
 * checks which screens are shown and what currentmenuindex and recentmenuindex become. Garage
 * reloads the scene on every call and returns its MenuManager, so the PlayerPrefs keys and static
 * MissionManager flags set beforehand decide which screen opens first. Clicks that swap whole
 * screens take effect only after a short delay, hence the EngineHost.Run(0.1f) after them. Clicks
 * that open pop-ups or focus buttons act at once. BackButton chooses a parent screen and index
 * from the current index, and for pop-ups from the recent one.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstRunShowsFirstTime()
    {
        Garage();
        // With no saved keys, the first-run screen opens under the menu camera and the main menu
        // stays hidden.
        Assert.True(Shown("FirstRun") && Shown("FirstTime") && Shown("Menu_Cam"));
        Assert.False(Shown("Failed") || Shown("MainMenu") || Shown("Assistant_1st_Menu"));
        // Loading stores the first-run flag as 1 and the failed flag as 0.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("isFirstRun"), PlayerPrefs.GetInt("isFirstRunFailed")));
    }

    [Fact]
    public void LaterRunsShowTheAssistantUntilTheGarageThenTheMainMenu()
    {
        // With the first run done but the assistant not yet seen, the assistant screen opens
        // without the top bar. The starting car is marked purchased.
        PlayerPrefs.SetInt("isFirstRun", 0);
        Garage();
        Assert.True(Shown("Assistant_1st_Menu"));
        Assert.False(Shown("TopBar") || Shown("FirstRun"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car_Car1_isPurchased"));
        Assert.Equal(0, PlayerPrefs.GetInt("isAssistantAppeared"));

        // Reloading shows the assistant again, because only a visit to the garage sets
        // isAssistantAppeared.
        Garage();
        Assert.True(Shown("Assistant_1st_Menu"));

        PlayerPrefs.SetInt("isAssistantAppeared", 1);
        // Once the assistant has appeared, the main menu opens with the top bar, and the index is
        // atMainMenu.
        MenuManager menu = Garage();
        Assert.True(Shown("MainMenu") && Shown("TopBar") && Shown("Race"));
        Assert.False(Shown("Assistant_1st_Menu") || Shown("Menu_Cam"));
        Assert.Equal(MenuIndex.atMainMenu, menu.currentmenuindex);
    }

    [Fact]
    public void AfterARaceTheRaceMenuOpensOnce()
    {
        ReturningPlayer();
        // The static flag asks the next garage load to open the race menu with street race
        // focused. It is cleared on use, so it opens only once.
        MissionManager.isRacemenu = true;
        MenuManager menu = Garage();
        Assert.True(Shown("RaceMenu") && Shown("StreetRaceMenu") && Shown("TopBar"));
        Assert.True(Get<GameButtonBehaviour>("StreetRace").isfocused);
        Assert.Equal(MenuIndex.atRaceMenu, menu.currentmenuindex);
        Assert.False(MissionManager.isRacemenu);
    }

    [Fact]
    public void AssistantGoesToTheGarage()
    {
        PlayerPrefs.SetInt("isFirstRun", 0);
        MenuManager menu = Garage();
        // Leaving the assistant for the garage records that the assistant appeared and remembers
        // the main menu as the recent index.
        menu.ToGarage();
        Assert.True(Shown("GarageMenu") && Shown("TopBar"));
        Assert.False(Shown("Assistant_1st_Menu"));
        Assert.Equal(1, PlayerPrefs.GetInt("isAssistantAppeared"));
        Assert.Equal((MenuIndex.atGarageMenu, MenuIndex.atMainMenu), (menu.currentmenuindex, menu.recentmenuindex));
    }

    /// <summary>
    /// Each row gives the starting index, the screen Back must show and the resulting index.
    /// Upgrade and customize show MainMenu yet set atRaceMenu, and the reward pop-up leads to
    /// atRewardMenu.
    /// </summary>
    [Theory]
    [InlineData(MenuIndex.atRaceMenu, "MainMenu", MenuIndex.atMainMenu)]
    [InlineData(MenuIndex.atGarageMenu, "MainMenu", MenuIndex.atMainMenu)]
    [InlineData(MenuIndex.atCarUpgradeMenu, "MainMenu", MenuIndex.atRaceMenu)]
    [InlineData(MenuIndex.atCustomizeMenu, "MainMenu", MenuIndex.atRaceMenu)]
    [InlineData(MenuIndex.atQuickBoost, "RaceMenu", MenuIndex.atRaceMenu)]
    [InlineData(MenuIndex.atBoostActivated, "RaceMenu", MenuIndex.atRaceMenu)]
    [InlineData(MenuIndex.atStreetRaceMenu, "RaceMenu", MenuIndex.atRaceMenu)]
    [InlineData(MenuIndex.atGrg_frm_Cust, "CarCustomizeMenu", MenuIndex.atCustomizeMenu)]
    [InlineData(MenuIndex.atCust_frm_Grg, "GarageMenu", MenuIndex.atGarageMenu)]
    [InlineData(MenuIndex.atGoldExch, "VideoAddViewPopUp", MenuIndex.atRewardMenu)]
    [InlineData(MenuIndex.atCriminalMenu, "MostwantedMenu", MenuIndex.atRaceSubMenu)]
    [InlineData(MenuIndex.atLocalStats, "MoreSubMenuButton", MenuIndex.atMainMenu)]
    [InlineData(MenuIndex.atUpg_frm_Race, "BossRaceMenu", MenuIndex.atBossRaceMenu)]
    [InlineData(MenuIndex.atBossRaceMenu, "RaceSubMenu", MenuIndex.atRaceMenu)]
    public void BackGoesToTheParentScreen(MenuIndex from, string parent, MenuIndex to)
    {
        ReturningPlayer();
        MenuManager menu = Garage();
        menu.RaceMenu.SetActive(true);
        menu.currentmenuindex = from;
        menu.BackButton();
        Assert.True(Shown(parent));
        Assert.Equal(to, menu.currentmenuindex);
    }

    [Fact]
    public void BackOnTheMainMenuAsksToQuitAndTheRewardPopUpReturnsToTheScreenItCameFrom()
    {
        ReturningPlayer();
        MenuManager menu = Garage();
        // Back on the main menu opens the quit pop-up and keeps the index.
        menu.BackButton();
        Assert.True(Shown("QuitGamePopUp"));
        Assert.Equal(MenuIndex.atMainMenu, menu.currentmenuindex);

        // From the reward menu, Back uses recentmenuindex. atGrg_frm_Cust leads back to the garage
        // screen with atGarageMenu.
        menu.recentmenuindex = MenuIndex.atGrg_frm_Cust;
        menu.currentmenuindex = MenuIndex.atRewardMenu;
        menu.VideoAddViewPopUp.SetActive(true);
        menu.BackButton();
        Assert.False(Shown("VideoAddViewPopUp"));
        Assert.True(Shown("GarageMenu"));
        Assert.Equal(MenuIndex.atGarageMenu, menu.currentmenuindex);
    }

    [Fact]
    public void PopUpBackButtonsReturnToTheQuickBoost()
    {
        ReturningPlayer();
        MenuManager menu = Garage();
        // The out-of-coins close button, opened from the quick boost, reopens the quick boost
        // pop-up after the delay.
        menu.currentmenuindex = MenuIndex.atNoCoins_frm_Quickboost;
        menu.recentmenuindex = MenuIndex.atQuickBoost;
        menu.OutOfCOinsPopUp.SetActive(true);
        Click("OutOfCoinsClose");
        EngineHost.Run(0.1f);
        Assert.True(Shown("QuickBoostPopUp"));
        Assert.False(Shown("OutOfCOinsPopUp"));

        menu.OutOfCOinsPopUp.SetActive(true);
        // BackButton does the same through recentmenuindex atQuickBoost, hiding the pop-up.
        menu.BackButton();
        Assert.False(Shown("OutOfCOinsPopUp"));
        Assert.Equal(MenuIndex.atQuickBoost, menu.currentmenuindex);

        menu.OutofSilverCoinPopUp.SetActive(true);
        // Closing the out-of-silver pop-up returns to the Menues root.
        Click("OutOfSilverClose");
        EngineHost.Run(0.1f);
        Assert.False(Shown("OutofSilverCoinPopUp"));
        Assert.True(Shown("Menues"));
    }

    [Theory]
    [InlineData("Race", "RaceMenu", MenuIndex.atRaceMenu, "Menu_Cam")]
    [InlineData("Cutomize", "CarCustomizeMenu", MenuIndex.atCustomizeMenu, "Rig_Cam")]
    [InlineData("MyCar", "GarageMenu", MenuIndex.atGarageMenu, "Menu_Cam")]
    [InlineData("Upgrade", "CarUpgradeMenu", MenuIndex.atCarUpgradeMenu, "Menu_Cam")]
    [InlineData("PurchaseCar", "PurchaseCarMenu", MenuIndex.atPurchaseCarMenu, "Rig_Cam")]
    public void MainMenuButtonsSwapInTheirScreen(string button, string screen, MenuIndex index, string camera)
    {
        ReturningPlayer();
        MenuManager menu = Garage();
        // The main menu contents hide at once; the target screen and its camera replace the main
        // menu only after the delay.
        Click(button);
        Assert.False(Shown("MainMenuContents"));
        EngineHost.Run(0.1f);
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown(screen) && Shown(camera));
        Assert.Equal(index, menu.currentmenuindex);
    }

    [Fact]
    public void BossRaceButtonOpensTheBossBattle()
    {
        ReturningPlayer();
        Garage();
        // Unlike the delayed buttons, BossRace opens its menu and camera within the click.
        Click("BossRace");
        Assert.True(Shown("BossRaceMenu"));
        Assert.True(Shown("Menu_Cam"));
    }

    [Fact]
    public void FirstTapFocusesAndSecondTapPlays()
    {
        // The race menu opens with street race focused, its FX and the season ranking label, 100.
        MenuManager menu = RaceMenu();
        Assert.True(Shown("StreetRaceFX") && Shown("Season1Ranking"));
        Assert.Equal("100", Text("Season1Ranking"));
        // Back then Race reopens the race menu with the street race sub-menu.
        menu.BackButton();
        Click("Race");
        EngineHost.Run(0.1f);
        Assert.True(Shown("StreetRaceMenu"));

        // A first tap on an unfocused button moves the focus, the FX and the sub-menu to it and
        // sets atRaceSubMenu.
        Click("RankingRace");
        Assert.True(Get<GameButtonBehaviour>("RankingRace").isfocused && Shown("RankingRaceFX") && Shown("RankingMenu"));
        Assert.False(Get<GameButtonBehaviour>("StreetRace").isfocused || Shown("StreetRaceFX") || Shown("StreetRaceMenu"));
        Assert.Equal("100", Text("Ranking"));
        Assert.Equal(MenuIndex.atRaceSubMenu, menu.currentmenuindex);

        // A second tap on the focused button starts the race through the Loader scene.
        Click("RankingRace");
        Assert.Equal("Loader", Application.loadedLevelName);
    }

    [Fact]
    public void MostWantedOpensTheCriminalsAndBossRaceItsMenu()
    {
        MenuManager menu = RaceMenu();
        // Same two-step focus: the first tap shows the most wanted menu, and the second opens the
        // criminals and flags the opponent manager.
        Click("MostWanted");
        Assert.True(Shown("MostwantedMenu"));
        Click("MostWanted");
        Assert.True(Shown("CriminalMenu") && menu.oponentmanager.isCriminalMenu);
        Assert.False(Shown("RaceSubMenu"));
        Assert.Equal(MenuIndex.atCriminalMenu, menu.currentmenuindex);

        // The boss fight is reachable from the criminal menu and sets atBossRaceMenu.
        Click("BossFight");
        Assert.True(Shown("BossRaceMenu"));
        Assert.Equal(MenuIndex.atBossRaceMenu, menu.currentmenuindex);
    }

    [Fact]
    public void QuickBoostOffersABoostOrShowsTheRacesLeft()
    {
        MenuManager menu = RaceMenu();
        // With no power bonus saved, the quick boost offer opens and remembers the race menu as
        // recent.
        Click("QuickBoost");
        Assert.True(Shown("QuickBoostPopUp"));
        Assert.Equal((MenuIndex.atQuickBoost, MenuIndex.atRaceMenu), (menu.currentmenuindex, menu.recentmenuindex));

        menu.QuickBoostPopUp.SetActive(false);
        // With two bonus races left, the already-activated pop-up shows the count instead, under
        // atBoostActivated.
        PlayerPrefs.SetInt("P_PowerBonus", 2);
        Click("QuickBoost");
        Assert.True(Shown("PowerAlreadyActivatedPopUp"));
        Assert.Equal("2", Text("Racesleft"));
        Assert.Equal(MenuIndex.atBoostActivated, menu.currentmenuindex);
    }

    [Fact]
    public void TopBarShowsCarLevelCoinsAndGoldFromFiveGames()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("Coins", 750);
        PlayerPrefs.SetInt("Gold", 12);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Garage();
        // The top bar reads coins, gold and level from PlayerPrefs. Name and score come from the
        // first car.
        Assert.Equal(("Car1", "20", "750", "12"), (Text("PlayerCarName"), Text("PlayerCarScore"), Text("Coins"), Text("GoldCoins")));
        // Only the icon for the saved level, 3, is active.
        Assert.True(Obj("Level3").activeSelf);
        Assert.False(Obj("Level1").activeSelf || Obj("Level2").activeSelf);
        Assert.False(Shown("GoldNotification"));
        // Every garage load counts a game; with fewer games counted, no gold notification shows.
        Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));
        // A rewarded video adds 500 coins, 750 to 1250. decCoin(50) then leaves 1200, and both
        // update the label.
        Only<AddManager>().ShowUnityRewrdedVideo(false);
        Assert.Equal("1250", Text("Coins"));
        Only<GameData>().decCoin(50);
        Assert.Equal("1200", Text("Coins"));
        PlayerPrefs.SetInt("Gold", 2);
        // UpdateCredits rereads gold from PlayerPrefs, so the label follows an outside change from
        // 12 to 2.
        Only<CreditManager>().UpdateCredits();
        Assert.Equal("2", Text("GoldCoins"));

        // With GameCount at 5 before loading, the gold notification appears.
        PlayerPrefs.SetInt("GameCount", 5);
        Garage();
        Assert.True(Shown("GoldNotification"));
    }

    [Fact]
    public void SoundAndMusicSwitchesAndTheClickSound()
    {
        ReturningPlayer();
        MenuManager menu = Garage();
        AudioManager audio = Only<AudioManager>();
        Assert.True(audio.MusicSource.isPlaying && menu.SoundOn.activeSelf && menu.MusicOn.activeSelf);

        // The click sound plays through the FX source.
        Click("Race");
        Assert.Equal("FX2", audio.FXSource.clip.name);

        // Turning off both switches stops the music and flips the on and off icons.
        menu.FxTweak();
        menu.MusicTweak();
        Assert.False(audio.isFX || audio.isMusic || audio.MusicSource.isPlaying || menu.SoundOn.activeSelf || menu.MusicOn.activeSelf);
        Assert.True(menu.SoundOff.activeSelf && menu.MusicOff.activeSelf);
        audio.FXSource.Stop();
        // With FX off, PlayFX plays nothing.
        audio.PlayFX(3);
        Assert.False(audio.FXSource.isPlaying);
        // After a reload the switches stay off, so they are kept in PlayerPrefs.
        menu = Garage();
        audio = Only<AudioManager>();
        Assert.False(audio.isFX || audio.MusicSource.isPlaying || menu.MusicOn.activeSelf);

        // Turning music back on restarts it at once.
        menu.MusicTweak();
        Assert.True(audio.MusicSource.isPlaying && menu.MusicOn.activeSelf);
    }

    [Fact]
    public void MoreMenuOptionsStatsLinksAndQuit()
    {
        ReturningPlayer();
        PlayerPrefs.SetFloat("DistanceTravel", 1.5f);
        PlayerPrefs.SetInt("Car_Car1_isPurchased", 1);
        MenuManager menu = Garage();
        // The more sub-menu replaces its button; options open inside it, and both back actions
        // restore the button.
        menu.MoreButtonPressed();
        Assert.True(Shown("MoreSubMenu"));
        Assert.False(Shown("MoreSubMenuButton"));
        menu.OptionPressed();
        Assert.True(Shown("OptionsSubMenu"));
        menu.OptionBackPressed();
        menu.MoreMenuBackPressed();
        Assert.True(Shown("MoreSubMenuButton"));
        Assert.False(Shown("MoreSubMenu") || Shown("OptionsSubMenu"));

        // Local stats show the saved distance as stored and count the one purchased car.
        menu.ShowLocalStats();
        Assert.True(Shown("LocalStatMenu"));
        Assert.Equal(("1.5", "1"), (Text("DistanceTravel"), Text("CarsCollected")));
        Assert.Equal(MenuIndex.atLocalStats, menu.currentmenuindex);

        // The store and Facebook actions open links, checked through the last opened URL.
        menu.VisitPlayStore();
        Assert.Contains("store", Application.lastOpenedURL);
        menu.VisitFacebook();
        Assert.Contains("facebook", Application.lastOpenedURL);

        ScheduleNotifications notifications = Only<ScheduleNotifications>();
        notifications.CriminalDelay = new System.DateTime(2030, 1, 1);
        // Quitting schedules the criminal notification at CriminalDelay.
        menu.QuitGame();
        Assert.Equal(notifications.CriminalDelay, notifications.Scheduled);
        menu.QuitGamePopUp.SetActive(true);
        // Rejecting the quit only closes the pop-up.
        menu.RejectQuitButton();
        Assert.False(Shown("QuitGamePopUp"));
    }
}
