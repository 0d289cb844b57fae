/*
 * Shows the end-of-race summary from static MissionManager state when enabled: win or loss panels,
 * OverallScore, gold saved after a win, car labels and the matching car model. Continue then banks
 * coins and gold, records progress for the race type, increments GameCount and loads the Loader
 * scene with Garage as the target. RetryMission reloads the current scene instead.
 */
using UnityEngine;
using System.Collections;

public class Summary : MonoBehaviour
{
    #region Public_Variables

    public UILabel PlayeCarCategory;
    public UILabel EnemyCarCategory;
    public UILabel PlayerCarName;
    public UILabel EnemyCarName;
    public UILabel PlayerCarScore;
    public UILabel EnemyCarScore;


    public GameObject PlayerWin;
    public GameObject EnemyWin;
    public GameObject[] RewardCoinsGO;
    public UILabel VinylReward;
    public UILabel RaceReward;
    public UILabel PerfectShift;
    public UILabel PerfectStart;
    public UILabel GoldReward;
    public UILabel OverallReward;
    public GameObject[] PlayerCars;
    public GameObject[] CopCars;

    public GameObject GameEndUI;
    public GameObject RetryButton;

    public GameObject BestTimeObject;
    public GameObject GoldCollectedObject;
    public int Gold;
    #endregion

    #region Local_Variables

    bool isdone;
    int perfectStartBonus;
    /// <summary>
    /// Set when the best-time branch has already scheduled the gold popup, so the gold-reward
    /// branch doesn't schedule it again; cleared once both branches have run.
    /// </summary>
    bool GoldAppear;
    #endregion

    #region BeforeStart

    void OnEnable()
    {
        GameEndUI.SetActive(false);



        if (MissionManager.isRaceWon == true)
        {

            EnemyWin.SetActive(false);
            PlayerWin.SetActive(true);
            int startBonus = 0;
            if (MissionManager.isPerfectStart == true)
            {
                startBonus = 30;
            }
            // Win score, e.g. vinyl 100, race 200, 3 perfect shifts and a perfect start give 100 +
            // 200 + 45 + 30 = 375.
            MissionManager.OverallScore = MissionManager.VinylReward + MissionManager.RaceReward + MissionManager.perfectShifts * 15 + startBonus;
            RetryButton.SetActive(false);
            if (MissionManager.isBestTime == true)
            {
                // The badge appears after 2 s and the gold popup after 3.5 s; these coroutines run
                // on this component, so deactivating it sooner stops them.
                StartCoroutine(DelayEnable(2.0f, BestTimeObject));
                MissionManager.isBestTime = false;

                int storedGold = PlayerPrefs.GetInt("Gold");
                // Gold is a field that keeps the running total; only each step's gold is saved.
                // With Gold 0 and GoldReward 2: best time makes Gold 5 and saves +5, then gold
                // reward makes Gold 8 and saves +3.
                Gold = Gold + 3 + MissionManager.GoldReward;
                PlayerPrefs.SetInt("Gold", storedGold + 3 + MissionManager.GoldReward);
                GoldAppear = true;
                StartCoroutine(DelayEnable(3.5f, GoldCollectedObject));

            }

            if (MissionManager.isGoldReward == true)
            {
                int storedGold = PlayerPrefs.GetInt("Gold");
                Gold = Gold + 1 + MissionManager.GoldReward;
                PlayerPrefs.SetInt("Gold", storedGold + 1 + MissionManager.GoldReward);
                if (!GoldAppear)
                {
                    StartCoroutine(DelayEnable(3.5f, GoldCollectedObject));
                }
                MissionManager.isGoldReward = false;
            }
            GoldAppear = false;


        }
        else
        {

            EnemyWin.SetActive(true);
            PlayerWin.SetActive(false);
            perfectStartBonus = 0;
            if (MissionManager.isPerfectStart == true)
            {
                perfectStartBonus = 30;
            }
            // A loss scores only the bonuses, e.g. 2 perfect shifts without a perfect start give
            // 30.
            MissionManager.OverallScore = MissionManager.perfectShifts * 15 + perfectStartBonus;
            RetryButton.SetActive(true);
        }


        PlayerCarName.text = "" + MissionManager.PlayerCarName;
        PlayerCarScore.text = "" + MissionManager.PlayerCarScore;
        PlayeCarCategory.text = MissionManager.PlayerCarCategory;
        EnemyCarName.text = "" + MissionManager.EnemyCarName;
        EnemyCarScore.text = "" + MissionManager.EnemyCarScore;
        EnemyCarCategory.text = "" + MissionManager.EnemyCarCategory;

        // Every reward coin object is switched on, won or lost.
        for (int a = 0; a < RewardCoinsGO.Length; a++)
        {
            RewardCoinsGO[a].SetActive(true);
        }



        if (MissionManager.RaceType == "MostWanted")
        {

            // SelectedSeason is 1-based here: season 1 shows CopCars[0].
            CopCars[MissionManager.SelectedSeason - 1].SetActive(true);
        }
        else
        {


            // PlayerIndex is used directly as a 0-based index.
            PlayerCars[MissionManager.PlayerIndex].SetActive(true);
        }
    }
    #endregion
    #region Functions

    /// <summary>
    /// Waits the given seconds of scaled game time, then activates the object.
    /// </summary>
    public IEnumerator DelayEnable(float delay, GameObject Obj)
    {
        yield return new WaitForSeconds(delay);
        Obj.SetActive(true);
    }

    public void Continue()
    {
        float distanceTravelled = PlayerPrefs.GetFloat("DistanceTravel");
        // Each Continue adds 0.8046 to the saved distance, whether the race was won or lost.
        PlayerPrefs.SetFloat("DistanceTravel", distanceTravelled + 0.8046f);
        int coins = PlayerPrefs.GetInt("Coins");
        // Banks the OverallScore computed in OnEnable as coins, so OnEnable must have run first.
        PlayerPrefs.SetInt("Coins", coins + MissionManager.OverallScore);
        int gold = PlayerPrefs.GetInt("Gold");
        // GoldReward is saved here unless OnEnable already saved it with a best time or gold reward.
        if (Gold == 0)
        {
            PlayerPrefs.SetInt("Gold", gold + MissionManager.GoldReward);
        }
        if (MissionManager.RaceType == "MostWanted" && MissionManager.isRaceWon)
        {

            // Keys carry the enemy index as prefix, e.g. index 4 writes 4_isCriminalBusted, stores
            // the time as DateTime.ToBinary text and sets CurrentCriminalId to 5.
            PlayerPrefs.SetInt(MissionManager.EnemyIndex + "_isCriminalBusted", 1);
            PlayerPrefs.SetString(MissionManager.EnemyIndex + "_CriminalBustedTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("CurrentCriminalId", MissionManager.EnemyIndex + 1);
        }


        if (MissionManager.RaceType == "BossRace" && MissionManager.isRaceWon)
        {

            // Marks this boss beaten, then advances the level's opponent counter; when it already
            // reads 9 the level is marked finished instead, and CurrentLevel rises by one unless
            // SelectedSeason is 3.
            PlayerPrefs.SetInt("isLevel_" + MissionManager.PlayerLevel + "_Boss_" + MissionManager.CurrentOponent + "_Beated", 1);
            int currentOponent = PlayerPrefs.GetInt("Level_" + MissionManager.PlayerLevel + "_CurrentOponent");
            if (currentOponent != 9)
            {
                PlayerPrefs.SetInt("Level_" + MissionManager.PlayerLevel + "_CurrentOponent", currentOponent + 1);
            }
            else
            {
                PlayerPrefs.SetInt("isLevel_" + MissionManager.PlayerLevel + "_finished", 1);
                if (MissionManager.SelectedSeason != 3)
                {
                    int PlayerLevel = PlayerPrefs.GetInt("CurrentLevel");
                    PlayerPrefs.SetInt("CurrentLevel", PlayerLevel + 1);
                }
            }


        }

        if (MissionManager.RaceType == "RankingRace" && MissionManager.isRaceWon)
        {
            int rankingLevel = PlayerPrefs.GetInt("Season_" + MissionManager.SelectedSeason + "_RankingRaceLevel");
            // A ranking race win lowers the season's level by one, e.g. 10 becomes 9.
            PlayerPrefs.SetInt("Season_" + MissionManager.SelectedSeason + "_RankingRaceLevel", rankingLevel - 1);
            PlayerPrefs.SetInt("isRankingtRacePlayed", 1);
        }
        if (MissionManager.RaceType == "StreetRace" && MissionManager.isRaceWon)
        {
            PlayerPrefs.SetInt("isStreetRacePlayed", 1);
        }
        // FirstRun writes a key either way: a win clears isFirstRun, a loss sets isFirstRunFailed.
        if (MissionManager.RaceType == "FirstRun")
        {
            if (MissionManager.isRaceWon)
            {
                PlayerPrefs.SetInt("isFirstRun", 0);
            }
            else
            {
                PlayerPrefs.SetInt("isFirstRunFailed", 1);
            }
        }
        // One count per finished race; TopBarBeahviour and VideoAddReviewPopUp unlock gold once it
        // reaches 5.
        PlayerPrefs.SetInt("GameCount", PlayerPrefs.GetInt("GameCount") + 1);
        MissionManager.isRacemenu = true;

        Loading.Level = "Garage";
        Application.LoadLevel("Loader");
    }


    public void RetryMission()
    {
        if (MissionManager.RaceType != "BossRace")
        {
            // Outside boss races isWin is rerolled: 8 of the 20 values 0 to 19 set it true, a 40%
            // chance; boss races keep the previous isWin.
            int random = Random.Range(0, 20);
            if (random == 3 || random == 6 || random == 9 || random == 11 || random == 14 || random == 16 || random == 17 || random == 18)
            {
                MissionManager.isWin = true;
            }
            else
            {
                MissionManager.isWin = false;
            }
        }
        // Reloads whichever scene is open, restarting the race.
        Application.LoadLevel(Application.loadedLevel);
    }
    #endregion
}
