using UnityEngine;

/// <summary>
/// Inventory slot meant to be attached to the equip listing in the lower-left corner.
/// It extends UIItemSlot and overwrites its logic for how the item is retrieved and replaced.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;		// Source where the item data will come from
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Observe the specified equipment.
	/// </summary>

	protected override InvGameItem observedItem
	{
		// With no equipment the slot reads as empty.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	/// <summary>
	/// Replace the equipment.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the offered item is handed back unchanged, so nothing is taken from
		// the source slot.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
