using UnityEngine;

/// <summary>
/// Exchanges gold for silver coins and back for the offers in the exchange menus.
/// </summary>
public class OfferManager : MonoBehaviour
{
	public GameData datamanager;
	public MenuManager menumanager;

	/// <summary>
	/// Having exactly the gold asked is enough; short of it the out-of-coins popup opens.
	/// </summary>
	public void GoldToSilverExchange (int gold, int silver)
	{
		int GoldCoins = PlayerPrefs.GetInt ("Gold");
		if (GoldCoins >= gold)
		{
			PlayerPrefs.SetInt ("Gold", GoldCoins - gold);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + silver);
			RefreshCoins ();
		}
		else
		{
			menumanager.OutOfCOinsPopUp.SetActive (true);
		}
	}

	public void SilverToGoldExchange (int gold, int silver)
	{
		int SilverCoins = PlayerPrefs.GetInt ("Coins");
		if (SilverCoins >= silver)
		{
			PlayerPrefs.SetInt ("Coins", SilverCoins - silver);
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + gold);
			RefreshCoins ();
		}
		else
		{
			menumanager.OutofSilverCoinPopUp.SetActive (true);
		}
	}

	void RefreshCoins ()
	{
		datamanager.UserPrefRead ();
		menumanager.TopBar.GetComponent<TopBarBeahviour> ().ReadUserData ();
	}
}
