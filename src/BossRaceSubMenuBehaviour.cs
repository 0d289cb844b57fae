/*
 * Drives the boss-race pre-race menu. When enabled, it reads the player's level from GameData and
 * caches that level's boss entry from MyLevel_Details at index PlayerLevel - 1. In PreRaceMenu
 * mode it also fills the opponent labels and shows one difficulty marker. PlayBossRace checks the
 * selected car's level and the level's upgrade requirement, and may open the change-car or upgrade
 * popups, whose buttons call NoThanks, RaceAnyway, UpgradeCar or GoToGarage. Every race setup
 * writes its inputs into MissionManager's static fields, and the boss paths then load the race
 * scene. The street, ranking and most-wanted methods only fill those fields with a random outcome
 * and reward.
 */
using UnityEngine;
using System;

public class BossRaceSubMenuBehaviour : MonoBehaviour
{
	public Submenus submenus;//Which Menu Is Dispalyed

	public MenuManager menumanager;
	public GameData datamanager;
	public CarsManager carsmanager;
	public OponentsManager levelsmanager;

	public int PlayerLevel;//Players Actual Level
	public int CurrentOponent;//Current Oponnent

	public MyBossSpecifications[] MyLevel_Details;//Different Levels Specification

	GameObject LeveltoRead;//To Read specifications

	public GameObject _0_lvl_hurdle;
	public GameObject _1_lvl_hurdle;
	public GameObject _2_lvl_hurdle;
	public GameObject _3_lvl_hurdle;
	public GameObject _1_Fight;
	public GameObject _2_Fight;
	public GameObject _3_Fight;

	//Oponten Details
	public UILabel OponentName;
	public UILabel RideName;
	public UILabel RideLevel;
	public UILabel Age;
	public UILabel Profession;
	public UILabel DriveStyle;
	public UILabel Strength;
	public UILabel ChallengeString;
	public UILabel RideScore;

	/// <summary>
	/// Outcome copied into MissionManager.isWin; set by Play, RaceAnyway and the three random race
	/// setups.
	/// </summary>
	public bool isWin = false;
	/// <summary>
	/// Set by NoThanks and cleared on every OnEnable; while true, PlayBossRace starts a boss race
	/// that needs an upgrade as a loss instead of reopening the upgrade popup.
	/// </summary>
	public bool isNoUpgrade;
	/// <summary>
	/// Boss entry for the current level, cached in OnEnable; Play, RaceAnyway and PlayBossRace read
	/// it, so they rely on OnEnable having run first.
	/// </summary>
	MyBossSpecifications level;

	public OponentLockBehaviour OponentsSpriteHandler;

	/// <summary>
	/// Difficulty bucket taken from the boss entry; only the values 0 to 3 light a hurdle marker.
	/// </summary>
	int HardnessLvl = 0;

	[Header("Change Car PopUp")]
	[Space(10f)]
	public UILabel Season_Label;


	//Starting To Gether The Current Levels Infromation
	//Running In Respective Menus To Avoid Overlapping

	void OnEnable ()
	{
		Debug.Log ("Boss Script");
		// Resetting here means a NoThanks choice only lasts while this menu stays enabled.
		isNoUpgrade=false;
		PlayerLevel = datamanager.PlayerCurrentLevel;
		// Levels are 1-based and the array 0-based, so level 3 reads MyLevel_Details[2]; a level
		// of 0 or one above the array length throws here.
		CurrentOponent = MyLevel_Details [PlayerLevel - 1].CurrentOponent; 
		level = MyLevel_Details [PlayerLevel - 1];


		OponentsSpriteHandler.Enablehandler (PlayerLevel, CurrentOponent);

		HardnessLvl = level.DifficulityLevelCalculation();


		carsmanager.Dis_Cars ();
		switch (submenus) {
		case Submenus.PopUp:
			break;
		case Submenus.PreRaceMenu:

			//Assugning Different Opponents Details
			MyBossSpecifications BossSpecs = MyLevel_Details [PlayerLevel - 1];

			// CurrentOponent indexes every per-opponent array of the boss entry, so each array
			// needs at least CurrentOponent + 1 items.
			OponentName.text = BossSpecs.OponentsName [CurrentOponent];
			RideName.text = "" + BossSpecs.OponentsRideName [CurrentOponent];
			RideLevel.text = "" + BossSpecs.OponentRidelvl [CurrentOponent];
			Age.text = "" + BossSpecs.OponentsAge [CurrentOponent];
			Profession.text = "" + BossSpecs.OponentsProfession [CurrentOponent];
			DriveStyle.text = "" + BossSpecs.OponentsDriveStyle [CurrentOponent];
			Strength.text = "" + BossSpecs.OponentsStrenght [CurrentOponent];
			RideScore.text = "" + BossSpecs.RaceReward [CurrentOponent];

					//Calulating The Difficulity Level

					//Setting All The Difficulity Labels To InActive
					_0_lvl_hurdle.SetActive (false);
					// All four markers are cleared first, so a marker left on from an earlier
					// enable cannot stay beside the new one.
					_1_lvl_hurdle.SetActive (false);
					_2_lvl_hurdle.SetActive (false);
					_3_lvl_hurdle.SetActive (false);

					//Activating The Labels According To Calulation
					switch (HardnessLvl) {

					// Exactly one marker shows for HardnessLvl 0 to 3; any other value leaves all
					// four hidden.
					case 0:
						_0_lvl_hurdle.SetActive (true);
						break;
					case 1:
						_1_lvl_hurdle.SetActive (true);
						break;
					case 2:
						_2_lvl_hurdle.SetActive (true);
						break;
					case 3:
						_3_lvl_hurdle.SetActive (true);
						break;
					default:
						break;
					}
				break;
		case Submenus.ResultMenu:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Starts the boss race with the given outcome. It fills MissionManager from the selected car
	/// and the cached boss entry, hides the menus and then loads the race scene.
	/// </summary>
	void Play (bool win)
	{
		MissionManager.PlayerIndex = carsmanager.C_CarID;
		MissionManager.PlayerCarScore = carsmanager.C_CarScore;

		// The enemy car id, its ride level (used as its car score) and the reward all come from
		// the same CurrentOponent slot.
		MissionManager.EnemyIndex = level.CarsId [CurrentOponent];
		MissionManager.EnemyCarScore = level.OponentRidelvl [CurrentOponent];

		MissionManager.RaceReward = level.RaceReward [CurrentOponent];

		isWin = win;
		MissionManager.isWin = isWin;

        CarSpecs car = carsmanager.cars_specs[carsmanager.C_CarID];
        MissionManager.NitroStage = car.Turbo_Stage;

		int VinylIndex = car.CurrentVinylIndex;
		// The vinyl reward is the RewardMoney entry at the car's current vinyl index.
		MissionManager.VinylReward = car.RewardMoney [VinylIndex];

		// The menu UI and both menu cameras are switched off before the race scene is requested.
		menumanager.TopBar.SetActive (false);
		menumanager.Menues.SetActive (false);
		menumanager.Rig_Cam.SetActive (false);
		menumanager.Menu_Cam.SetActive (false);
		MissionManager.PlayerLevel = PlayerLevel;
		MissionManager.CurrentOponent = CurrentOponent;
		// Called last, after every MissionManager field is set, so the race reads complete values.
		RaceMenuBehaviour.LoadRace ("BossRace", PlayerLevel);
	}


	/// <summary>
	/// Decides whether the boss race can start with the selected car, or which popup to show
	/// instead.
	/// </summary>
	public void PlayBossRace ()
	{
		level.DifficulityLevelCalculation ();
		switch (PlayerLevel) {
		
		//First Level
		case 1:
						// Each case from 1 to 5 runs the same check with its own number: the
						// selected car's CarLevel must equal PlayerLevel. For example, level 2
						// with a level-3 car opens the change-car popup showing season 2. Levels
						// outside 1 to 5 do nothing.
						if (carsmanager.cars_specs [carsmanager.C_CarID].CarLevel == 1) {
					// No upgrade needed starts a win; after NoThanks it starts a loss; otherwise
					// the upgrade popup waits for the player's choice.
					if (!level.isUpgradeReq) {
						Play (true);
					} else if (isNoUpgrade) {
						Play (false);
					} else {
						menumanager.UpgradeReqPopUp.SetActive (true);
					}
			} else {
						menumanager.ChangeCarPopUp.SetActive (true);
						Season_Label.text = "1";
			}
						break;

				//Second Level
				case 2:
						if (carsmanager.cars_specs [carsmanager.C_CarID].CarLevel == 2) {
								if (!level.isUpgradeReq) {
										Play (true);
								} else if (isNoUpgrade) {
										Play (false);
								} else {
										menumanager.UpgradeReqPopUp.SetActive (true);
								}
						} else {
								menumanager.ChangeCarPopUp.SetActive (true);
								Season_Label.text = "2";
						}
                        break;

				//Third Level
				case 3:
						if (carsmanager.cars_specs [carsmanager.C_CarID].CarLevel == 3) {
								if (!level.isUpgradeReq) {
										Play (true);
								} else if (isNoUpgrade) {
										Play (false);
								} else {
										menumanager.UpgradeReqPopUp.SetActive (true);
								}
						} else {
								menumanager.ChangeCarPopUp.SetActive (true);
								Season_Label.text = "3";
						}
						break;


				//Fourth Level
				case 4:
						if (carsmanager.cars_specs [carsmanager.C_CarID].CarLevel == 4) {
								if (!level.isUpgradeReq) {
										Play (true);
								} else if (isNoUpgrade) {
										Play (false);
								} else {
										menumanager.UpgradeReqPopUp.SetActive (true);
								}
						} else {
								menumanager.ChangeCarPopUp.SetActive (true);
								Season_Label.text = "4";
						}
                        break;


				//Fifth Level
				case 5:
						if (carsmanager.cars_specs [carsmanager.C_CarID].CarLevel == 5) {
								if (!level.isUpgradeReq) {
										Play (true);
								} else if (isNoUpgrade) {
										Play (false);
								} else {
										menumanager.UpgradeReqPopUp.SetActive (true);
								}
						} else {
								menumanager.ChangeCarPopUp.SetActive (true);
								Season_Label.text = "5";
						}
						break;

						default:
				break;
				}

	}

	/// <summary>
	/// Fills MissionManager for a street race with a random opponent score, a random outcome and a
	/// reward; no scene is loaded here.
	/// </summary>
	public void PlayStreetRace()
	{
		MissionManager.PlayerIndex = carsmanager.C_CarID;
		MissionManager.PlayerCarScore = carsmanager.C_CarScore;

		switch (datamanager.PlayerCurrentLevel) {
		case 1:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(0,5);
			break;
		case 2:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(5,10);
			break;
		case 3:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(10,15);
			break;
		default:
			break;
		}

		// Random.Range with ints excludes the upper bound, so the opponent score falls between
		// C_CarScore - 10 and C_CarScore + 9. The value written here is the one left in
		// EnemyCarScore.
		int OponentScore = UnityEngine.Random.Range (carsmanager.C_CarScore - 10, carsmanager.C_CarScore + 10);
		MissionManager.EnemyCarScore = OponentScore;

		// Draws 1 to 10; the three values 3, 5 and 7 lose, so seven draws in ten win.
		int RanWinLose = UnityEngine.Random.Range(1,11);

		if(RanWinLose != 3 && RanWinLose != 5 && RanWinLose != 7)
		{
			isWin = true;
		}
		else
		{
			isWin = false;
		}

		MissionManager.isWin = isWin;

		CarSpecs car = carsmanager.cars_specs [carsmanager.C_CarID];
		MissionManager.NitroStage = car.Turbo_Stage;

		//Calculating Race Reward
		
		
		if(carsmanager.C_CarScore < OponentScore - 5)
		{
			// The higher reward goes when the opponent is at least 6 points ahead. A car score of
			// 20 against 26 gives 20 < 21 and 1625; against 25 it gives 1525.
			MissionManager.RaceReward = 1625;
		}
		else
		{
			MissionManager.RaceReward = 1525;
		}
		
		int VinylIndex = car.CurrentVinylIndex;
		MissionManager.VinylReward = car.RewardMoney [VinylIndex];
		
	}


	/// <summary>
	/// Fills MissionManager the same way as PlayStreetRace: a random opponent score near the
	/// player's, a seven-in-ten win and a reward of 1625 or 1525.
	/// </summary>
	public void PlayRankingRace()
	{
		MissionManager.PlayerIndex = carsmanager.C_CarID;
		MissionManager.PlayerCarScore = carsmanager.C_CarScore;
		
		switch (datamanager.PlayerCurrentLevel) {
		case 1:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(0,5);
			break;
		case 2:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(5,10);
			break;
		case 3:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(10,15);
			break;
		default:
			break;
		}
		
		int OponentScore = UnityEngine.Random.Range (carsmanager.C_CarScore - 10, carsmanager.C_CarScore + 10);
		MissionManager.EnemyCarScore = OponentScore;
		
		int RanWinLose = UnityEngine.Random.Range(1,11);
		
		if(RanWinLose != 3 && RanWinLose != 5 && RanWinLose != 7)
		{
			isWin = true;
		}
		else
		{
			isWin = false;
		}
		
		MissionManager.isWin = isWin;
		
		CarSpecs car = carsmanager.cars_specs [carsmanager.C_CarID];
		MissionManager.NitroStage = car.Turbo_Stage;
		
		//Calculating Race Reward
		
		
		if(carsmanager.C_CarScore < OponentScore - 5)
		{
			MissionManager.RaceReward = 1625;
		}
		else
		{
			MissionManager.RaceReward = 1525;
		}
		
		int VinylIndex = car.CurrentVinylIndex;
		MissionManager.VinylReward = car.RewardMoney [VinylIndex];
		
	}


	/// <summary>
	/// Same setup as PlayStreetRace for the most-wanted mode: a random opponent score, a
	/// seven-in-ten win and a reward of 1625 or 1525.
	/// </summary>
	public void PlayMostWanted()
	{
		MissionManager.PlayerIndex = carsmanager.C_CarID;
		MissionManager.PlayerCarScore = carsmanager.C_CarScore;
		
		switch (datamanager.PlayerCurrentLevel) {
		case 1:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(0,5);
			break;
		case 2:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(5,10);
			break;
		case 3:
			MissionManager.EnemyCarScore =  UnityEngine.Random.Range(10,15);
			break;
		default:
			break;
		}
		
		int OponentScore = UnityEngine.Random.Range (carsmanager.C_CarScore - 10, carsmanager.C_CarScore + 10);
		MissionManager.EnemyCarScore = OponentScore;
		
		int RanWinLose = UnityEngine.Random.Range(1,11);
		
		if(RanWinLose != 3 && RanWinLose != 5 && RanWinLose != 7)
		{
			isWin = true;
		}
		else
		{
			isWin = false;
		}
		
		MissionManager.isWin = isWin;
		
		CarSpecs car = carsmanager.cars_specs [carsmanager.C_CarID];
		MissionManager.NitroStage = car.Turbo_Stage;
		
		//Calculating Race Reward
		
		
		if(carsmanager.C_CarScore < OponentScore - 5)
		{
			MissionManager.RaceReward = 1625;
		}
		else
		{
			MissionManager.RaceReward = 1525;
		}
		
		int VinylIndex = car.CurrentVinylIndex;
		MissionManager.VinylReward = car.RewardMoney [VinylIndex];
		
	}

	/// <summary>
	/// Closes both popups and sets isNoUpgrade, so the next PlayBossRace call on a level needing an
	/// upgrade starts the race as a loss.
	/// </summary>
	public void NoThanks()//Race Anyway
	{
		isNoUpgrade= true;
		menumanager.UpgradeReqPopUp.SetActive (false);
		menumanager.ChangeCarPopUp.SetActive (false);
	}

	/// <summary>
	/// Closes the upgrade popup and starts the boss race at once as a loss. It sets the same
	/// MissionManager fields as Play(false) and loads the same scene.
	/// </summary>
	public void RaceAnyway()//Race Anyway
	{		
		menumanager.UpgradeReqPopUp.SetActive (false);

		MissionManager.PlayerIndex = carsmanager.C_CarID;
		MissionManager.PlayerCarScore = carsmanager.C_CarScore;
		
		MissionManager.EnemyIndex = level.CarsId [CurrentOponent];
		MissionManager.EnemyCarScore = level.OponentRidelvl [CurrentOponent];
		
		MissionManager.RaceReward = level.RaceReward [CurrentOponent];
		
		isWin = false;
		MissionManager.isWin = isWin;
		
		CarSpecs car = carsmanager.cars_specs[carsmanager.C_CarID];
		MissionManager.NitroStage = car.Turbo_Stage;

		int VinylIndex = car.CurrentVinylIndex;
		MissionManager.VinylReward = car.RewardMoney [VinylIndex];

		menumanager.TopBar.SetActive (false);
		menumanager.Menues.SetActive (false);
		menumanager.Rig_Cam.SetActive (false);
		menumanager.Menu_Cam.SetActive (false);
		MissionManager.PlayerLevel = PlayerLevel;
		MissionManager.CurrentOponent = CurrentOponent;
		RaceMenuBehaviour.LoadRace ("BossRace", PlayerLevel);
	}

	/// <summary>
	/// Leaves the boss menu for the car upgrade menu, shown through the race menu's MyBehaviour,
	/// and records that the upgrade menu was opened from the race.
	/// </summary>
	public void UpgradeCar ()
	{
		menumanager.UpgradeReqPopUp.SetActive (false);
		menumanager.BossRaceMenu.SetActive (false);
		menumanager.RaceMenu.GetComponent<MyBehaviour> ().isToDisplay = true;
		menumanager.RaceMenu.GetComponent<MyBehaviour> ().DisplayContents (menumanager.CarUpgradeMenu);
		menumanager.currentmenuindex = MenuIndex.atUpg_frm_Race;
	}

	/// <summary>
	/// Swaps the menu camera for the rig camera and opens the garage, recording that it was reached
	/// from the boss race.
	/// </summary>
	public void GoToGarage()
	{
		menumanager.ChangeCarPopUp.SetActive (false);

		menumanager.BossRaceMenu.SetActive (false);

		menumanager.Menu_Cam.SetActive (false);
		menumanager.Rig_Cam.SetActive (true);
		
		menumanager.GarageMenu.SetActive(true);
		menumanager.currentmenuindex = MenuIndex.atGrg_frm_BossRace;
	}
}
