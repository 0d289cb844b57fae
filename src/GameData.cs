using UnityEngine;

/// <summary>
/// The player's coins, gold and level as saved in PlayerPrefs, and the local stats screen.
/// </summary>
public class GameData : MonoBehaviour
{
	public int CurrentCoins;
	public int CurrentGoldCoins;
	public int PlayerCurrentLevel;
	public string PowerBonusCountPref = "P_PowerBonus";

	public CarsManager carsmanager;
	public MenuManager menumanager;
	public UILabel DistanceTravelLabel;
	public UILabel CarsCollectedLabel;

	void Awake ()
	{
		UserPrefRead ();
	}

	/// <summary>
	/// A missing level is stored as 1, so a new player starts in the first season.
	/// </summary>
	public void UserPrefRead ()
	{
		CurrentCoins = PlayerPrefs.GetInt ("Coins");
		CurrentGoldCoins = PlayerPrefs.GetInt ("Gold");
		if (!PlayerPrefs.HasKey ("CurrentLevel"))
		{
			PlayerPrefs.SetInt ("CurrentLevel", 1);
		}
		PlayerCurrentLevel = PlayerPrefs.GetInt ("CurrentLevel");
	}

	public void decCoin (int coins)
	{
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - coins);
		UserPrefRead ();
		menumanager.TopBar.GetComponent<TopBarBeahviour> ().ReadUserData ();
	}

	public void ShowLocalStats ()
	{
		DistanceTravelLabel.text = "" + PlayerPrefs.GetFloat ("DistanceTravel");
		CarsCollectedLabel.text = "" + carsmanager.CollectedCar ();
	}
}
