/*
 * Exercises the free-reward popup, the gold/silver exchange offers and the quick boost by clicking
 * named objects. Each test checks three things: the balances stored in PlayerPrefs, which objects
 * are shown, and the MenuManager's current and recent menu indices. OpenRewards is the shared
 * setup for the reward tests. It stores a game count, opens the garage and clicks the free-reward
 * button, so each test picks its starting count.
 */
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
    static MenuManager OpenRewards(int gameCount)
    {
        ReturningPlayer();
        // The count is written before Garage() and before the popup opens. This test class shows a
        // count of 5 enabling the gold button and 4 disabling it.
        PlayerPrefs.SetInt("GameCount", gameCount);
        MenuManager menu = Garage();
        Click("FreeRewardButton");
        return menu;
    }

    [Fact]
    public void RewardVideosPayGoldAndSilverAndShowIt()
    {
        MenuManager menu = OpenRewards(5);
        Assert.True(Shown("VideoAddViewPopUp") && Shown("RewardMenu") && Shown("Menu_Cam"));
        // While the reward popup is up, the main menu container and top bar stay hidden, and
        // recentmenuindex remembers the main menu as the place to return to.
        Assert.False(Shown("Menues") || Shown("TopBar"));
        Assert.Equal(MenuIndex.atMainMenu, menu.recentmenuindex);
        VideoAddReviewPopUp popup = Only<VideoAddReviewPopUp>();
        Assert.True(popup.GoldRewardButton.GetComponent<UIButton>().isEnabled && popup.SilverRewardButton.GetComponent<UIButton>().isEnabled);

        Click("GoldRewardButton");
        // Claiming gold adds 2 gold and leaves GameCount at 1, where setup had stored 5.
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("GameCount")));
        Assert.Equal(2, Only<GameData>().CurrentGoldCoins);
        Assert.True(Shown("RewardCollectedMenu") && popup.GoldIcon.activeSelf);
        Assert.Equal("2", Text("RewardCoins"));

        // The collected screen is dismissed before the silver claim, which then pays 500 coins and
        // swaps the gold icon for the silver one.
        popup.RewardCollectedBack();
        Click("SilverRewardButton");
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.True(popup.SilverIcon.activeSelf && !popup.GoldIcon.activeSelf);

        popup.GoBack();
        Assert.True(Shown("Menues") && Shown("TopBar") && Shown("MainMenu") && Shown("Menu_Cam"));
        Assert.False(Shown("VideoAddViewPopUp"));
    }

    [Fact]
    public void RewardButtonsFollowAdReadinessAndGameCount()
    {
        // With only 4 games the gold button is disabled and its blocker is shown, so the click
        // below pays nothing. Silver stays available.
        OpenRewards(4);
        VideoAddReviewPopUp popup = Only<VideoAddReviewPopUp>();
        Assert.False(popup.GoldRewardButton.GetComponent<UIButton>().isEnabled);
        Assert.True(popup.SilverRewardButton.GetComponent<UIButton>().isEnabled);
        Assert.True(popup.GoldCollected.activeSelf && popup.GoldButtonBlocker.activeSelf && popup.VideoAvaileDes.activeSelf);
        Click("GoldRewardButton");
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));

        // With no rewarded video ready, ShowContent disables both buttons even though the game
        // count of 5 would qualify for gold.
        UnityEngine.Advertisements.Advertisement.RewardedVideoReady = false;
        PlayerPrefs.SetInt("GameCount", 5);
        popup.ShowContent();
        Assert.False(popup.GoldRewardButton.GetComponent<UIButton>().isEnabled || popup.SilverRewardButton.GetComponent<UIButton>().isEnabled);
        Assert.True(popup.GoldNotCollected.activeSelf && popup.VideoNotAvailDes.activeSelf && popup.SilverButtonBlocker.activeSelf);
    }

    [Fact]
    public void ExchangeMenusGoBackToTheRewardPopUp()
    {
        MenuManager menu = OpenRewards(1);
        VideoAddReviewPopUp popup = Only<VideoAddReviewPopUp>();
        popup.ShowGoldExchangeMenu();
        // The exchange menu is checked only after 0.1 seconds of engine time pass.
        EngineHost.Run(0.1f);
        Assert.True(Shown("GoldExchangeMenu"));
        Assert.False(Shown("VideoAddViewPopUp"));
        Assert.Equal(MenuIndex.atGoldExch, menu.currentmenuindex);
        menu.BackButton();
        Assert.True(Shown("VideoAddViewPopUp"));
        Assert.False(Shown("GoldExchangeMenu"));

        popup.ShowSilverExchangeMenu();
        EngineHost.Run(0.1f);
        Assert.Equal(MenuIndex.atSilverExch, menu.currentmenuindex);
        menu.BackButton();
        Assert.True(Shown("VideoAddViewPopUp"));
        // Backing out of an exchange menu restores the reward index. A second BackButton then
        // leaves for the main menu.
        Assert.Equal(MenuIndex.atRewardMenu, menu.currentmenuindex);
        menu.BackButton();
        Assert.True(Shown("MainMenu") && Shown("Menues"));
        Assert.Equal(MenuIndex.atMainMenu, menu.currentmenuindex);
    }

    [Fact]
    public void OffersExchangeGoldAndSilver()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("Gold", 10);
        PlayerPrefs.SetInt("Coins", 1500);
        MenuManager menu = Garage();
        menu.GoldExchangeMenu.SetActive(true);
        menu.SilverExchangeMenu.SetActive(true);
        // GoldOffer1 trades 10 gold for 1000 coins: 10 and 1500 become 0 and 2500. Repeating it
        // with 0 gold shows the out-of-coins popup.
        Assert.Equal(("10", "1000"), (Get<MyOffer>("GoldOffer1")._toconvert.text, Get<MyOffer>("GoldOffer1")._inreturn.text));

        Click("GoldOffer1");
        Assert.Equal((0, 2500), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Coins")));
        Assert.Equal(("0", "2500"), (Text("GoldCoins"), Text("Coins")));

        Click("GoldOffer1");
        Assert.True(Shown("OutOfCOinsPopUp"));

        // SilverOffer2 turns 2000 coins into 20 gold (2500 becomes 500). SilverOffer1 then fails
        // at 500 coins and changes neither balance.
        Click("SilverOffer2");
        Assert.Equal((20, 500), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Coins")));
        Click("SilverOffer1");
        Assert.True(Shown("OutofSilverCoinPopUp"));
        Assert.Equal((20, 500), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Coins")));
    }

    [Fact]
    public void QuickBoostSetsTheBoostOrAsksForCoins()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("Gold", 4);
        MenuManager menu = Garage();
        menu.QuickBoostPopUp.SetActive(true);
        // The three-race boost fails with 4 gold, records the quick boost as the menu to return
        // to, and grants no bonus.
        Click("QuickBoost3Races");
        Assert.True(Shown("OutOfCOinsPopUp"));
        Assert.False(Shown("QuickBoostPopUp"));
        Assert.Equal((MenuIndex.atNoCoins_frm_Quickboost, MenuIndex.atQuickBoost), (menu.currentmenuindex, menu.recentmenuindex));
        Assert.Equal(0, PlayerPrefs.GetInt("P_PowerBonus"));

        PlayerPrefs.SetInt("Gold", 5);
        // Gold was written straight to PlayerPrefs, so GameData re-reads it before the retry. At 5
        // gold the boost succeeds and stores a P_PowerBonus of 3.
        Only<GameData>().UserPrefRead();
        menu.QuickBoostPopUp.SetActive(true);
        Click("QuickBoost3Races");
        EngineHost.Run(0.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("P_PowerBonus"));
        Assert.False(Shown("QuickBoostPopUp"));
    }

    [Fact]
    public void FreeRewardFromTheQuickBoostReturnsToTheRaceMenu()
    {
        MenuManager menu = RaceMenu();
        Click("QuickBoost");
        Click("QuickBoost3Races");
        Click("QuickBoostFreeReward");
        // Opening the reward from the quick boost uses its own index, so GoBack returns to the
        // race menu instead of the main menu.
        Assert.Equal(MenuIndex.atRwrd_from_QuickBoost, menu.currentmenuindex);
        Only<VideoAddReviewPopUp>().GoBack();
        Assert.True(Shown("RaceMenu") && Shown("Menu_Cam"));
        Assert.Equal(MenuIndex.atRaceMenu, menu.currentmenuindex);
    }
}
