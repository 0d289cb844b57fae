/*
 * Handles clicks on menu icons and sends each click to race-menu or main-menu handling, depending
 * on isRaceMenu. Awake finds the MenuManager by tag, and every branch works through it. In the
 * race menu, double-click buttons act in two stages. The first click on an unfocused button
 * focuses it and opens its sub-menu, and a click while focused starts that mode. Other buttons act
 * on a single click. Most paths set currentmenuindex, and many also set recentmenuindex, to record
 * where the player is and where they came from.
 */
using UnityEngine;

public class GameButtonBehaviour : MonoBehaviour {
	
	public MenuManager menumanager;
	
	public int myID;
	public GameObject MyParent;
	public GameObject[] MyNeighbours;
	public GameObject[] MyNeighboursButton;
	public enum MyButton
	{PurchaseCar,Cutomize,MyCar,Upgrade,Race,BossRace,MostWanted,QuickBoost,RankingRace,StreetRace}
	public MyButton mybutton;
	public GameObject MyRtPrnt_MainMen;
	public RaceMenuBehaviour racemenu;
	public bool isDoubleClick;
	public bool isfocused;
	public bool isRaceMenu;
	public GameObject ButtonFX;
	GameObject menuManagerObject;

	/// <summary>
	/// Each time the object is enabled, a focused button restarts its parent's breathing animation.
	/// In the race menu, the button effect is shown only while the button is focused.
	/// </summary>
	void OnEnable(){
		if(isfocused){
			MyParent.GetComponent<Animation>().Play("IconBreathAnim");
			if(isRaceMenu)
			{
			ButtonFX.SetActive(true);
			}
		}else
		{
			if(isRaceMenu)
				ButtonFX.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// The tag lookup runs in Awake, so an object tagged MenuManager must already exist. The
	/// component it finds replaces any MenuManager assigned in the inspector.
	/// </summary>
	void Awake(){
		
		menuManagerObject = GameObject.FindGameObjectWithTag("MenuManager");
		menumanager = menuManagerObject.GetComponent<MenuManager>();
		
	}
	
	
	void OnClick(){
		
		if(isRaceMenu){
			
			RaceMenuButton();
		}else{
			
			MainMenuButton();
		}
		
	}
	
	void RaceMenuButton(){
		
		// Only double-click buttons look at focus. For the rest, isfocused has no effect here.
		if(isDoubleClick){
			if(isfocused)
			{
				// On the second click, only StreetRace, RankingRace and MostWanted do anything.
				// Any other button type falls through with no action.
				switch(mybutton)
				{
				case MyButton.StreetRace:
					menumanager.RaceMenu.GetComponent<RaceMenuBehaviour>().PlayStreetRace();
					break;
				case MyButton.RankingRace:
					menumanager.RaceMenu.GetComponent<RaceMenuBehaviour>().PlayRankingRace();
					break;
				case MyButton.MostWanted:
					menumanager.RaceMenu.GetComponent<RaceMenuBehaviour>().ShowMostwantedCriminal();
					break;
					 
				}
			}else
			{
			
			
			
			// The neighbours' animations are stopped so that only this button keeps its focus
			// animation.
			isfocused = true;
			for (int i=0; i<MyNeighbours.Length; i++) {
					MyNeighbours[i].GetComponent<Animation>().Stop();
				
			}
		
		
			
		
		
			
			// The ID is stored before FocusButton runs, so that call sees this button as the
			// focused one.
			racemenu.focusedButtonID = myID;
			
		
			racemenu.FocusButton();

			// Each case first hides all three race sub-menus and then opens only its own view. In
			// the MostWanted case, the difficulty and score parent is hidden and the file timer is
			// shown instead of a sub-menu.
			switch(mybutton)
			{
			case MyButton.MostWanted:
				menumanager.MostwantedMenu.SetActive(false);
				menumanager.RankingMenu.SetActive(false);
				menumanager.StreetRaceMenu.SetActive(false);
				racemenu.Diffi_Score_Prnt.SetActive(false);
				racemenu.GetComponent<RaceMenuBehaviour>().ShowFileTimer();
				menumanager.currentmenuindex=MenuIndex.atRaceSubMenu;
				break;
			case MyButton.RankingRace:
				menumanager.MostwantedMenu.SetActive(false);
				menumanager.RankingMenu.SetActive(false);
				menumanager.StreetRaceMenu.SetActive(false);
				racemenu.RankingRaceMenu.SetActive(true);
				racemenu.GetComponent<RaceMenuBehaviour>().showRankingRaceMenu();
				menumanager.currentmenuindex=MenuIndex.atRaceSubMenu;
				break;
			case MyButton.StreetRace:
				menumanager.MostwantedMenu.SetActive(false);
				menumanager.RankingMenu.SetActive(false);
				menumanager.StreetRaceMenu.SetActive(false);
				racemenu.StreetRaceMenu.SetActive(true);
				racemenu.GetComponent<RaceMenuBehaviour>().SetSeasonsRanking();
				menumanager.currentmenuindex=MenuIndex.atRaceSubMenu;
				break;
			
			}
			
			}
			
		}else{
			
			// BossRace and QuickBoost act on a single click.
			switch(mybutton){
			case MyButton.BossRace:
				menumanager.RaceSubMenu.SetActive(false);
				menumanager.MostwantedMenu.SetActive(false);
				menumanager.RankingMenu.SetActive(false);
				menumanager.StreetRaceMenu.SetActive(false);
				menumanager.BossRaceMenu.SetActive(true);
				menumanager.RaceMenu.GetComponent<RaceMenuBehaviour>().ShowBossRaceMenu();
				menumanager.currentmenuindex=MenuIndex.atBossRaceMenu;
				break;
			case MyButton.QuickBoost:
				// A positive P_PowerBonus means a boost is still active, so the popup shows the
				// races left; for example, 3 gives the text "3". When the key holds 0 or is
				// missing, GetInt returns 0 and the purchase popup opens instead. The recent index
				// then points back to the race menu.
				if(PlayerPrefs.GetInt("P_PowerBonus")>0)
				{
					menumanager.PowerAlreadyActivatedPopUp.SetActive(true);
					menumanager.RaceMenu.GetComponent<RaceMenuBehaviour>().Racesleft.text=""+PlayerPrefs.GetInt("P_PowerBonus");
					menumanager.currentmenuindex=MenuIndex.atBoostActivated;
					break;
				}else
				{
					menumanager.QuickBoostPopUp.SetActive(true);
					menumanager.currentmenuindex=MenuIndex.atQuickBoost;
					menumanager.recentmenuindex=MenuIndex.atRaceMenu;
					break;
				}
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Hides all four difficulty hurdle objects of the race menu.
	/// </summary>
	void Disable_MenuDifficulity(){
		
		racemenu._0_lvl_hurdle.SetActive(false);
		racemenu._1_lvl_hurdle.SetActive(false);
		racemenu._2_lvl_hurdle.SetActive(false);
		racemenu._3_lvl_hurdle.SetActive(false);
		
		
	}
	
	
	/// <summary>
	/// Each case picks a camera: the menu camera for race, garage, upgrade and boss race, and the
	/// rig camera for customize and purchase. It then hands the target menu to the MyBehaviour on
	/// the root parent and calls DisplayContents.
	/// </summary>
	void MainMenuButton(){
		
		
		switch(mybutton){
		case MyButton.Race:
			menumanager.Rig_Cam.SetActive(false);
			menumanager.Menu_Cam.SetActive(true);
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().MyContentsToDisplay = menumanager.GetComponent<MenuManager>().MenuRace;
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().DisplayContents();
			menumanager.MenuRace.GetComponent<RaceMenuBehaviour>().StreetRaceMenuFocus();
			menumanager.currentmenuindex=MenuIndex.atRaceMenu;
			menumanager.recentmenuindex=MenuIndex.atMainMenu;
			break;
		case MyButton.Cutomize:
			menumanager.Menu_Cam.SetActive(false);
			menumanager.Rig_Cam.SetActive(true);
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().MyContentsToDisplay = menumanager.GetComponent<MenuManager>().CarCustomizeMenu;
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().DisplayContents();
			menumanager.currentmenuindex=MenuIndex.atCustomizeMenu;
			menumanager.recentmenuindex=MenuIndex.atMainMenu;
			break;
		case MyButton.MyCar:
			menumanager.Rig_Cam.SetActive(false);
			menumanager.Menu_Cam.SetActive(true);
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().MyContentsToDisplay = menumanager.GetComponent<MenuManager>().GarageMenu;
			GameObject.FindGameObjectWithTag("CarManager").GetComponent<CarsManager>().Dis_Cars();
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().DisplayContents();
			menumanager.currentmenuindex=MenuIndex.atGarageMenu;
			menumanager.recentmenuindex=MenuIndex.atMainMenu;
			break;
		case MyButton.Upgrade:
			menumanager.Menu_Cam.SetActive(true);
			menumanager.Rig_Cam.SetActive(false);
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().MyContentsToDisplay = menumanager.GetComponent<MenuManager>().CarUpgradeMenu;
			GameObject.FindGameObjectWithTag("CarManager").GetComponent<CarsManager>().Dis_Cars();
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().DisplayContents();
			// Unlike the other cases, Upgrade leaves recentmenuindex unchanged.
			menumanager.currentmenuindex=MenuIndex.atCarUpgradeMenu;
			break;
		case MyButton.PurchaseCar:
			menumanager.Menu_Cam.SetActive(false);
			menumanager.Rig_Cam.SetActive(true);
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().MyContentsToDisplay = menumanager.GetComponent<MenuManager>().PurchaseCarMenu;
			MyRtPrnt_MainMen.GetComponent<MyBehaviour>().DisplayContents();
			menumanager.currentmenuindex=MenuIndex.atPurchaseCarMenu;
			menumanager.recentmenuindex=MenuIndex.atMainMenu;

			break;
		// BossRace only switches cameras and shows the boss battle menu, and it changes neither
		// menu index.
		case MyButton.BossRace:
			menumanager.Rig_Cam.SetActive(false);
			menumanager.Menu_Cam.SetActive(true);
			racemenu.BossBattleMenu.SetActive(true);
			break;
			
		}
		
		
	}
	void neighboursFX_False(){
		
		
		
	}
		
		
	
	
	
	
}
