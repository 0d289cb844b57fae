using UnityEngine;

/// <summary>
/// Reads the saved selection index at start; NextCar steps it through the cars.
/// </summary>
public class CarManager : MonoBehaviour {

	public GameObject[] CarInUse;
	public int CarToSelect;

	public GameObject[] CarSpecs;

	// Use this for initialization
	void Awake () 
	{
		CarToSelect = PlayerPrefs.GetInt ("SelectedIndex");
	}

	public void NextCar()
	{
		CarToSelect = (CarToSelect + 1) % CarInUse.Length;
		for (int i = 0; i < CarInUse.Length; i++)
			CarInUse[i].SetActive(i == CarToSelect);
	}
}
