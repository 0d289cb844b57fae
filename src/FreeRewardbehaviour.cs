/*
 * Opens the video reward popup from a click. It hides the cars, the menus, the top bar, the rig
 * camera and the quick-boost popup, then turns on the menu camera.
 */
using UnityEngine;

public class FreeRewardbehaviour : MonoBehaviour {

	public MenuManager menumanager;
	public CarsManager carsmanager;
	GameObject tempGO;
	public bool isTopBar;
	void OnClick()
	{
		// The current index is saved as the recent one before the branch below may overwrite it.
		menumanager.recentmenuindex = menumanager.currentmenuindex;
		if(menumanager.currentmenuindex!=MenuIndex.atNoCoins_frm_Quickboost)
		{
						carsmanager.Dis_Cars ();
						menumanager.Menues.SetActive (false);
						menumanager.TopBar.SetActive (false);
						menumanager.Rig_Cam.SetActive (false);
						menumanager.QuickBoostPopUp.SetActive (false);
						menumanager.Menu_Cam.SetActive (true);
						menumanager.VideoAddViewPopUp.SetActive (true);
		}else{
			// The index changes only on the no-coins screen reached from quick boost, and only for
			// a button outside the top bar.
			if(isTopBar==false)
			{
				menumanager.currentmenuindex=MenuIndex.atRwrd_from_QuickBoost;
			}
			carsmanager.Dis_Cars ();
			menumanager.Menues.SetActive (false);
			menumanager.TopBar.SetActive (false);
			menumanager.Rig_Cam.SetActive (false);
			menumanager.QuickBoostPopUp.SetActive (false);
			menumanager.Menu_Cam.SetActive (true);
			menumanager.VideoAddViewPopUp.SetActive (true);
		
		}
	}
	
}
