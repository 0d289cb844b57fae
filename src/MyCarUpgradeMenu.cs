using UnityEngine;

/// <summary>
/// The car upgrade screen: one panel per upgrade, and only the chosen one is shown.
/// </summary>
public class MyCarUpgradeMenu : MonoBehaviour
{
	public int OnScreenUpgrade;
	public GameObject[] Upgrades;

	public void MoveToUpgrade (int index)
	{
		for (int i = 0; i < Upgrades.Length; i++)
		{
			Upgrades [i].SetActive (i == index);
		}
	}
}
