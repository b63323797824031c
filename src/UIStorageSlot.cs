using UnityEngine;

/// <summary>
/// Item storage container -- slot tied to the specified storage container.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into storage that this UI slot shows and swaps.
	/// </summary>
	public int slot = 0;

	// Returns the item this slot is observing
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	// Gets called when the item is replaced by something else
	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the offered item is returned unchanged, so nothing is swapped.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
