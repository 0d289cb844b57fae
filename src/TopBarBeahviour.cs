/*
 * Fills the top bar with the current car's name and score, coin and gold counts and one level
 * marker, taken from CarsManager and GameData. On enable it only toggles the gold notification,
 * shown once the saved GameCount reaches 5. ReadUserData copies the values into fields and then
 * calls AssignUserData to write them to the labels.
 */
using UnityEngine;
using System.Collections;

public class TopBarBeahviour : MonoBehaviour
{
    #region Public_Variables
    public GameData DataManager;
    public string PlayerCurrentCarName;
    public int PlayerCurrentCarScore;
    public int PlayerLevel;
    public int Coins;
    public int GoldCoins;
    public GameObject PlayerCarNameLabel;
    public GameObject PlayerCarScoreLabel;
    public GameObject[] levelselection;
    public UILabel CoinsLabel;
    public UILabel GoldCoinsLabel;




    #endregion
    #region Local_Variables

    public GameData datamanager;
    public CarsManager carmanager;
    #endregion
    #region BeforeStart

    void OnEnable()
    {

        ShowGoldNotification();

    }
    #endregion
    #region SelfDefinedFunctions
    #region GoldNotificationFunctions
    public int GameCount;
    public GameObject GoldNotification;
    public void ShowGoldNotification()
    {
        if (PlayerPrefs.HasKey("GameCount"))
        {
            GameCount = PlayerPrefs.GetInt("GameCount");

        }
        else
        {
            // A missing count is stored as 1, so a new player starts with the notification hidden.
            PlayerPrefs.SetInt("GameCount", 1);
            GameCount = PlayerPrefs.GetInt("GameCount");
        }

        if (GameCount >= 5)
        {

            // The tag lookup runs only while the field is unassigned; a found object is kept for
            // later calls.
            if (GoldNotification == null)
            {
                GoldNotification = GameObject.FindWithTag("Gold");
            }
            GoldNotification.SetActive(true);
        }
        else
        {
            if (GoldNotification == null)
            {
                GoldNotification = GameObject.FindWithTag("Gold");
            }
            GoldNotification.SetActive(false);
        }

    }

    #endregion
    public void ReadUserData()
    {

        PlayerCurrentCarName = carmanager.C_CarName;
        PlayerCurrentCarScore = carmanager.C_CarScore;
        PlayerLevel = DataManager.PlayerCurrentLevel;
        Coins = DataManager.CurrentCoins;
        GoldCoins = DataManager.CurrentGoldCoins;
        AssignUserData();


    }

    public void AssignUserData()
    {
        PlayerCarNameLabel.GetComponent<UILabel>().text = PlayerCurrentCarName;
        PlayerCarScoreLabel.GetComponent<UILabel>().text = "" + PlayerCurrentCarScore;


        // All markers are hidden first so at most one stays on.
        for (int a = 0; a < levelselection.Length; a++)
        {
            levelselection[a].SetActive(false);
        }



        // PlayerLevel is 1-based: level 3 shows levelselection[2]; level 0 or below shows none.
        if (PlayerLevel > 0)
        {
            levelselection[PlayerLevel - 1].SetActive(true);
        }
        CoinsLabel.text = "" + Coins;
        GoldCoinsLabel.text = "" + GoldCoins;
    }

    public IEnumerator DelayTask()
    {
        yield return new WaitForSeconds(1);
        // ReadUserData already calls AssignUserData, so after the one-second wait the labels are
        // written twice.
        ReadUserData();
        AssignUserData();
    }
    #endregion
}
