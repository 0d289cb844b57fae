using UnityEngine;

/// <summary>
/// Called by CarLocked after a purchase; it only writes an empty log line.
/// </summary>
public class CreditManager : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
	
	public void UpdateCredits()
	{
		Debug.Log (string.Empty);
	}
}
