using UnityEngine;

/// <summary>
/// Called by CarLocked after a purchase; the top bar shows the coins and gold left.
/// </summary>
public class CreditManager : MonoBehaviour
{
	public GameData datamanager;
	public MenuManager menumanager;

	// Use this for initialization
	void Start()
	{
	}
	
	public void UpdateCredits()
	{
		datamanager.UserPrefRead ();
		menumanager.TopBar.GetComponent<TopBarBeahviour> ().ReadUserData ();
	}
}
