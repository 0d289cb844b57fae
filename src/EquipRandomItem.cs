using UnityEngine;

/// <summary>
/// Example script showing how new random items can be created randomly.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick()
	{
		// With no equipment assigned, clicks do nothing.
		if (equipment == null) return;

		// Get the full list of all items in the database
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		const int qualityVariation = 12;

		// Get a random item
		int rnd = Random.Range(0, items.Count);
		// Only the first database is used. The item's list position is passed as its ID.
		InvBaseItem newItem = items[rnd];

		// Create a new item based on it
		InvGameItem gi = new InvGameItem(rnd, newItem);
		// Integer Random.Range excludes the upper bound, so quality runs from 0 to 11.
		gi.quality = (InvGameItem.Quality)Random.Range(0, qualityVariation);
		gi.itemLevel = NGUITools.RandomRange(newItem.minItemLevel, newItem.maxItemLevel);
		equipment.Equip(gi);
	}
}
