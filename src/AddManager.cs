/*
 * Shows ads through the Advertisement service: interstitial checks and loads use the video
 * placement, and rewarded checks and shows use rewardedVideo. A rewarded show pays out only when
 * its callback reports Finished. RewardPlayer then adds to the saved gold or coin total, reloads
 * GameData and the top bar from PlayerPrefs, and shows the collected popup.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Interstitial and rewarded video ads; a rewarded video watched to the end pays gold or silver.
/// </summary>
public class AddManager : MonoBehaviour
{
	public int GoldVideoReward = 2;
	public int SilverVideoReward = 500;
	public GameData datamanager;
	public MenuManager menumanager;
	public VideoAddReviewPopUp videoaddpopup;

	const string InterstitialPlacement = "video";
	const string RewardedPlacement = "rewardedVideo";

	public bool IsInterstisialsAdReady
	{
		get { return Advertisement.IsReady (InterstitialPlacement); }
	}

	public void LoadInterstitialAd ()
	{
		Advertisement.Load (InterstitialPlacement);
	}

	public bool CheckAdvertisment ()
	{
		return Advertisement.IsReady (RewardedPlacement);
	}

	public void ShowUnityRewrdedVideo (bool isGold)
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = result => {
			if (result == ShowResult.Finished)
			{
				RewardPlayer (isGold);
			}
		};
		Advertisement.Show (RewardedPlacement, options);
	}

	void RewardPlayer (bool isGold)
	{
		string key = isGold ? "Gold" : "Coins";
		int amount = isGold ? GoldVideoReward : SilverVideoReward;
		// GetInt gives 0 for a missing key, so the first silver reward sets Coins to 500.
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key) + amount);
		datamanager.UserPrefRead ();
		menumanager.TopBar.GetComponent<TopBarBeahviour> ().ReadUserData ();
		videoaddpopup.ShowRewardCollected (isGold, amount);
	}
}
