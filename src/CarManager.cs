using UnityEngine;

/// <summary>
/// Reads the saved selection index at start; nothing else here uses it.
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

	}
}
