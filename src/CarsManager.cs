/*
 * Tracks the selected car. It loads its index from PlayerPrefs, caches that car's name and score
 * from cars_specs, counts purchased cars, and then has the top bar reread user data.
 */
using UnityEngine;

public class CarsManager : MonoBehaviour {

	void OnEnable () {
		ReadData ();
	}
	
	public GameData datamanager;
	public MenuManager menumanager;
	public CarSpecs[] cars_specs;
	public GameObject[] Cars;

	public int C_CarID;
	public int C_CarScore;
	public string C_CarName;

	public GameObject C_Car;

	public int PurchasedCars;

	public void ReadData() {
		if(PlayerPrefs.HasKey("Player_C_CarID")) {
			C_CarID = PlayerPrefs.GetInt("Player_C_CarID");
		} else {
			PlayerPrefs.SetInt("Player_C_CarID",0);
			C_CarID = PlayerPrefs.GetInt("Player_C_CarID");
		}
		// The saved ID must be a valid index into cars_specs; the name and score are copied from
		// that car's fields.
		C_CarName = cars_specs[C_CarID].CarName;
		C_CarScore = cars_specs[C_CarID].C_Car_Score;
		PurchasedCars = CollectedCar ();
		menumanager.TopBar.GetComponent<TopBarBeahviour> ().ReadUserData ();

	}
	/// <summary>
	/// Saves the choice, then reloads so the cached fields and the top bar follow it.
	/// </summary>
	public void UpdateCar(int CarID) {
		PlayerPrefs.SetInt("Player_C_CarID",CarID);
		PlayerPrefs.SetString("Player_C_CarName",cars_specs[CarID].CarName);
		PlayerPrefs.SetInt("CarScore",cars_specs[CarID].C_Car_Score);
		ReadData ();
	}
	public void Dis_Cars() {
		for(int i = 0; i<Cars.Length;i++) {
			Cars[i].SetActive(false);
		}
	}
	/// <summary>
	/// Counts cars whose isPurchased is set, storing the result in PurchasedCars as well as
	/// returning it.
	/// </summary>
	public int CollectedCar() {
		int count = 0;
		for(int k = 0; k < cars_specs.Length;k++) {

			if(cars_specs[k].isPurchased == true) {
				count ++;

			}
		}
		PurchasedCars = count;
		return count;
	}

}
