/*
 * Pop-up offering gold and silver rewards through rewarded videos. When enabled it hides the
 * out-of-coins pop-up, finds the ad manager by tag and runs ShowContent, which enables both reward
 * buttons only if an ad is available and keeps gold locked until the saved GameCount reaches 5.
 * Watching the gold video resets GameCount to 1. The exchange methods switch cameras and menus and
 * hide this pop-up after 0.1 s; GoBack restores cameras and menus from the menu manager's current
 * index.
 */
using UnityEngine;
using System.Collections;

public class VideoAddReviewPopUp : MonoBehaviour
{
    #region Public_Variables

    public GameObject MyContent;
    public GameData datamanager;
    public MenuManager menumanager;
    public GameObject Menus;
    public GameObject GoldCollected;
    public GameObject GoldNotCollected;
    public GameObject GoldRewardButton;
    public GameObject SilverRewardButton;
    public GameObject GoldButtonBlocker;
    public GameObject SilverButtonBlocker;
    public System.DateTime CollectedDate;
    public AddManager adManager;
    public GameObject VideoAvaileDes, VideoNotAvailDes;

    #endregion
    #region Local_Variables
    /// <summary>
    /// Set by ShowContent from the ad check and read again there when deciding the gold button.
    /// </summary>
    bool IsAdvAvailable;

    public GameObject RewardMenu, RewardCollectedMenu, GoldIcon, SilverIcon;

    public UILabel CoinLabel;

    int GameCount;
    #endregion
    #region BeforeStart
    void OnEnable()
    {
        MyContent.SetActive(true);
        menumanager.OutOfCOinsPopUp.SetActive(false);
        // The ad manager is looked up on every enable, replacing any assigned one; an object
        // tagged AdManager must exist.
        adManager = GameObject.FindWithTag("AdManager").GetComponent<AddManager>();
        ShowContent();

    }
    #endregion
    #region Functions
    #region CollectedRewards

    /// <summary>
    /// Swaps the reward menu for the collected view with the coin amount and the gold or silver
    /// icon chosen by isGold.
    /// </summary>
    public void ShowRewardCollected(bool isGold, int Coins)
    {
        RewardMenu.SetActive(false);
        RewardCollectedMenu.SetActive(true);
        CoinLabel.text = "" + Coins;
        if (isGold)
        {
            SilverIcon.SetActive(false);
            GoldIcon.SetActive(true);
        }
        else
        {
            GoldIcon.SetActive(false);
            SilverIcon.SetActive(true);
        }
    }
    public void RewardCollectedBack()
    {
        RewardCollectedMenu.SetActive(false);
        RewardMenu.SetActive(true);
    }

    #endregion
    public void ShowContent()
    {
        if (PlayerPrefs.HasKey("GameCount"))
        {
            GameCount = PlayerPrefs.GetInt("GameCount");

        }
        else
        {
            // A missing count is stored as 1, so a new player sees gold as not yet available.
            PlayerPrefs.SetInt("GameCount", 1);
            GameCount = PlayerPrefs.GetInt("GameCount");
        }
        // This first pass sets both buttons from ad availability alone; the GameCount check below
        // can lock the gold button again.
        if (adManager.CheckAdvertisment())
        {
            IsAdvAvailable = true;
            VideoNotAvailDes.SetActive(false);
            VideoAvaileDes.SetActive(true);
            SilverButtonBlocker.SetActive(false);
            GoldButtonBlocker.SetActive(false);
            GoldRewardButton.GetComponent<UIButton>().isEnabled = true;
            SilverRewardButton.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            IsAdvAvailable = false;
            SilverButtonBlocker.SetActive(true);
            GoldButtonBlocker.SetActive(true);
            VideoAvaileDes.SetActive(false);
            VideoNotAvailDes.SetActive(true);
            GoldRewardButton.GetComponent<UIButton>().isEnabled = false;
            SilverRewardButton.GetComponent<UIButton>().isEnabled = false;

        }


        // Gold needs both conditions: GameCount 6 with an ad enables it, GameCount 4 keeps it
        // blocked even with an ad; silver depends only on the ad.
        if (GameCount >= 5)
        {
            GoldCollected.SetActive(false);
            GoldNotCollected.SetActive(true);
            if (IsAdvAvailable)
            {
                GoldButtonBlocker.SetActive(false);
                GoldRewardButton.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                GoldButtonBlocker.SetActive(true);
                GoldRewardButton.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else
        {
            GoldNotCollected.SetActive(false);
            GoldCollected.SetActive(true);
            GoldButtonBlocker.SetActive(true);
            GoldRewardButton.GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void ShowGoldExchangeMenu()
    {
        MyContent.SetActive(false);
        // Switches from the rig camera to the menu camera and hides the main menus and top bar
        // before showing the exchange menu.
        menumanager.Rig_Cam.SetActive(false);
        menumanager.Menu_Cam.SetActive(true);
        menumanager.Menues.SetActive(false);
        menumanager.TopBar.SetActive(false);
        menumanager.GoldExchangeMenu.SetActive(true);
        menumanager.currentmenuindex = MenuIndex.atGoldExch;

        // This object is deactivated 0.1 s later by its own coroutine rather than at once.
        StartCoroutine(DelayOff());
    }
    public void ShowGoldRewardVideo()
    {


        adManager.ShowUnityRewrdedVideo(true);
        // Resetting to 1 relocks gold until four more games are counted, e.g. by Summary.Continue
        // adding one per race.
        PlayerPrefs.SetInt("GameCount", 1);
        GameCount = 1;
    }


    public void ShowSilverExchangeMenu()
    {

        MyContent.SetActive(false);
        menumanager.Rig_Cam.SetActive(false);
        menumanager.Menu_Cam.SetActive(true);
        menumanager.Menues.SetActive(false);
        menumanager.TopBar.SetActive(false);
        menumanager.SilverExchangeMenu.SetActive(true);
        menumanager.currentmenuindex = MenuIndex.atSilverExch;
        StartCoroutine(DelayOff());



    }
    public void ShowSilverRewardVideo()
    {

        // The silver video leaves GameCount unchanged.
        adManager.ShowUnityRewrdedVideo(false);

    }

    public void GoBack()
    {


        // Menus and top bar come back and both cameras are switched off first; each case then
        // turns the right camera on again, and an index with no case leaves both off.
        menumanager.Menues.SetActive(true);
        menumanager.TopBar.SetActive(true);
        menumanager.Rig_Cam.SetActive(false);
        menumanager.Menu_Cam.SetActive(false);
        switch (menumanager.currentmenuindex)
        {
            case MenuIndex.atMainMenu:
                menumanager.Rig_Cam.SetActive(false);
                menumanager.Menu_Cam.SetActive(true);
                break;
            case MenuIndex.atPurchaseCarMenu:
                menumanager.Rig_Cam.SetActive(true);
                menumanager.Menu_Cam.SetActive(false);
                break;
            case MenuIndex.atPur_frm_Cust:
                menumanager.Rig_Cam.SetActive(true);
                menumanager.Menu_Cam.SetActive(false);
                break;
            case MenuIndex.atCarUpgradeMenu:
                menumanager.Rig_Cam.SetActive(false);
                menumanager.Menu_Cam.SetActive(true);
                break;
            case MenuIndex.atGarageMenu:
                menumanager.Rig_Cam.SetActive(true);
                menumanager.Menu_Cam.SetActive(false);
                break;
            case MenuIndex.atCust_frm_Grg:

                menumanager.Rig_Cam.SetActive(true);
                menumanager.Menu_Cam.SetActive(false);
                break;
            case MenuIndex.atCustomizeMenu:
                menumanager.Rig_Cam.SetActive(true);
                menumanager.Menu_Cam.SetActive(false);
                break;
            case MenuIndex.atGrg_frm_Cust:
                menumanager.Rig_Cam.SetActive(true);
                menumanager.Menu_Cam.SetActive(false);
                break;
            case MenuIndex.atRaceSubMenu:
                menumanager.Rig_Cam.SetActive(false);
                menumanager.Menu_Cam.SetActive(true);
                break;
            // Also reopens the race menu with its boss panel, hiding the street and sub menus.
            case MenuIndex.atBossRaceMenu:
                menumanager.Rig_Cam.SetActive(false);
                menumanager.Menu_Cam.SetActive(true);

                menumanager.RaceMenu.SetActive(true);
                menumanager.StreetRaceMenu.SetActive(false);
                menumanager.RaceSubMenu.SetActive(false);
                menumanager.BossRaceMenu.SetActive(true);
                break;
            case MenuIndex.atRaceMenu:
                menumanager.Rig_Cam.SetActive(false);
                menumanager.Menu_Cam.SetActive(true);
                break;
            // Returns to the race menu and sets the index to atRaceMenu.
            case MenuIndex.atRwrd_from_QuickBoost:
                menumanager.Rig_Cam.SetActive(false);
                menumanager.Menu_Cam.SetActive(true);

                menumanager.Menues.SetActive(true);
                menumanager.RaceMenu.SetActive(true);
                menumanager.currentmenuindex = MenuIndex.atRaceMenu;


                break;
            case MenuIndex.atCriminalMenu:
                menumanager.Rig_Cam.SetActive(false);
                menumanager.Menu_Cam.SetActive(true);
                menumanager.Menues.SetActive(true);
                menumanager.RaceSubMenu.SetActive(false);
                menumanager.StreetRaceMenu.SetActive(false);
                // Hides Diffi_Score_Prnt on the race menu's RaceMenuBehaviour before showing the
                // criminal menu.
                menumanager.RaceMenu.GetComponent<RaceMenuBehaviour>().Diffi_Score_Prnt.SetActive(false);
                menumanager.CriminalMenu.SetActive(true);
                menumanager.currentmenuindex = MenuIndex.atCriminalMenu;
                break;
        }
        // Hides this pop-up right after the previous menu is restored.
        this.gameObject.SetActive(false);
    }

    public IEnumerator DelayOff()
    {
        yield return new WaitForSeconds(0.1f);
        this.gameObject.SetActive(false);
    }
    #endregion
}
