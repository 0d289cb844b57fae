/*
 * On start, builds a game item for each resolvable ID with a random quality and a level within the
 * item's range, equips it on this object's InvEquipment (added if absent), then removes this
 * script.
 */
using UnityEngine;

/// <summary>
/// Deletes itself after equipping the specified item IDs.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			const int qualityVariation = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem item = InvDatabase.FindByID(id);

				if (item != null)
				{
					InvGameItem gi = new InvGameItem(id, item);
					// Random.Range with int bounds excludes the maximum, so quality is one of 0 to
					// 11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualityVariation);
					gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
