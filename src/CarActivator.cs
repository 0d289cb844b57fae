/*
 * Activates the right car model when a race scene starts, based on MissionManager's values. An AI
 * instance shows the enemy car and prepares an interstitial ad. A non-AI instance in a MostWanted
 * race shows the season's cop car and sets the car labels; any other instance shows the player's
 * car.
 */
using UnityEngine;

public class CarActivator : MonoBehaviour
{

	public bool isAI;
	public static int PlayerCar_ID;
	public static int EnemyCar_ID;

	public GameObject[] Cars;
	public GameObject[] CopCars;

	int CopID;

	public GameObject Cinematics;

	/// <summary>
	/// Static, so every instance shares it; the AI branch clears it and the MostWanted branch sets
	/// it.
	/// </summary>
	public static bool isCop = false;

	AddManager admanager;

	void Awake ()
	{
		if(isAI == true)//Enemy
		{
			EnemyCar_ID = MissionManager.EnemyIndex;

			isCop = false;

			Cars [EnemyCar_ID].SetActive (true);

			//Find ad manager to load intersitials
			admanager = GameObject.FindWithTag("AdManager").GetComponent<AddManager>();

			// Requests an interstitial only when one is not already loaded.
			if (!admanager.IsInterstisialsAdReady) {
				admanager.LoadInterstitialAd();
			}

		}
		else if(MissionManager.RaceType == "MostWanted") 
		{
			Cinematics.GetComponent<Animation>().CrossFade("Effect");

			isCop = true;
			// Seasons are 1-based: season 1 uses CopCars[0] and category D, season 3 category F.
			CopID = MissionManager.SelectedSeason - 1;
			CopCars[CopID].SetActive(true);
			
			switch(CopID)
			{
			case 0:
				MissionManager.PlayerCarName = "Dodge Challenger";
				MissionManager.PlayerCarCategory = "D";
				MissionManager.EnemyCarCategory = "D";
				break;				
			case 1:
				MissionManager.PlayerCarName = "Lamborghini Aventador SV";
				MissionManager.PlayerCarCategory = "E";
				MissionManager.EnemyCarCategory = "E";
				break;				
			case 2:
				MissionManager.PlayerCarName = "Bugatti Veyron Vitesse";
				MissionManager.PlayerCarCategory = "F";
				MissionManager.EnemyCarCategory = "F";
				break;				
			}
		}
		else//Player
		{
			PlayerCar_ID = MissionManager.PlayerIndex;
			Cars [PlayerCar_ID].SetActive (true);
		}

	}
}
