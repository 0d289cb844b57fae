/*
 * Buys a quick boost when gold suffices. Otherwise it swaps to the out-of-coins popup and records
 * the menu indices.
 */
using UnityEngine;

public class QuickBoostButtonBehaviour : MonoBehaviour
{
	public GameData datamanager;
	public MenuManager menumanager;
	public GameObject MyRootParent;
	public int MyGoldCOins;
	public int MyRacesPowerUp;

	public void OnClick()
	{
		if (datamanager.CurrentGoldCoins >= MyGoldCOins)
		{
			QuickbootPressed ();
		}
		else
		{
			menumanager.QuickBoostPopUp.SetActive(false);
			menumanager.OutOfCOinsPopUp.SetActive(true);
			menumanager.currentmenuindex=MenuIndex.atNoCoins_frm_Quickboost;
			menumanager.recentmenuindex=MenuIndex.atQuickBoost;
		}
	}
	
	public void QuickbootPressed()
	{
		// The count is saved to PlayerPrefs first and then read back into the data manager, so the
		// parent redraws with the new value.
		PlayerPrefs.SetInt(datamanager.PowerBonusCountPref,MyRacesPowerUp);
		datamanager.UserPrefRead ();
		MyRootParent.GetComponent<MyBehaviour> ().DisplayContents ();
	}
}
