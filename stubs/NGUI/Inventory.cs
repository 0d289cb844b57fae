// Stand-in for the NGUI toolkit: a small working replacement of the inventory example classes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>An item as the database describes it.</summary>
[System.Serializable]
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
    }

    public int id;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}

/// <summary>An item a player holds: a base item with a quality and a level.</summary>
[System.Serializable]
public class InvGameItem
{
    public enum Quality
    {
        Junk,
        Poor,
        Worn,
        Plain,
        Common,
        Sturdy,
        Fine,
        Superior,
        Rare,
        Epic,
        Mythic,
        Legendary,
    }

    public Quality quality = Quality.Common;
    public int itemLevel = 1;
    readonly InvBaseItem mBaseItem;

    public InvGameItem(int id, InvBaseItem bi)
    {
        mBaseItem = bi;
    }

    public InvBaseItem baseItem { get { return mBaseItem; } }
}

/// <summary>A list of base items; every enabled database can be searched.</summary>
public class InvDatabase : MonoBehaviour
{
    public static List<InvDatabase> list = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
            foreach (InvBaseItem item in db.items)
                if (item.id == id) return item;
        return null;
    }
}

/// <summary>The items a character wears, one per slot.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>Puts the item into its base item's slot and gives back the one that was there.</summary>
    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null) return item;
        return Replace(item.baseItem.slot, item);
    }

    /// <summary>
    /// Puts the item (or nothing) into the slot and gives back what was there; an item that
    /// belongs in another slot is given back unchanged.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;
        InvGameItem prev = GetItem(slot);
        if (item == null) mItems.Remove(slot);
        else mItems[slot] = item;
        return prev;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        return mItems.TryGetValue(slot, out item) ? item : null;
    }
}

/// <summary>
/// A slot on screen showing an item. A click swaps the item the pointer carries with the slot's.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
    /// <summary>The item the pointer carries, shared by every slot.</summary>
    public static InvGameItem draggedItem;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick()
    {
        draggedItem = Replace(draggedItem);
    }
}
