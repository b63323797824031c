using UnityEngine;

/// <summary>
/// Inventory equipment -- works in sync with the InvEquipment class, showing and letting the player change items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// slot picks which equipped item this UI slot shows and swaps.
	/// </summary>
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	// Returns the item this slot is observing
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	// Gets called when the item is replaced by something else
	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment, the offered item is returned unchanged, so nothing is swapped.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
