// Replacement for the NGUI inventory example's data classes (items, databases, equipment, storage)
// and its abstract item slot, written from the scripts that use them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem {
	public enum Slot { None, Weapon, Shield }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
}

public class InvGameItem {
	public enum Quality { First, Second, Third, Fourth, Fifth, Sixth, Seventh, Eighth, Ninth, Tenth, Eleventh, Twelfth }

	public readonly int id;
	public readonly InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem) {
		this.id = id;
		this.baseItem = baseItem;
	}
}

/// <summary>A database of base items; every database in the scene is in the list.</summary>
public class InvDatabase : MonoBehaviour {
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public static InvBaseItem FindByID(int id) {
		return list.SelectMany(db => db.items).FirstOrDefault(item => item.id == id);
	}
}

/// <summary>One item for each slot.</summary>
public class InvEquipment : MonoBehaviour {
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>Puts the item in its slot and returns the item it displaced.</summary>
	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		InvGameItem item;
		return equipped.TryGetValue(slot, out item) ? item : null;
	}

	/// <summary>An item of another slot is refused and handed back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem previous = GetItem(slot);
		equipped[slot] = item;
		return previous;
	}
}

public class UIItemStorage : MonoBehaviour {
	readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem(int slot) {
		InvGameItem item;
		return items.TryGetValue(slot, out item) ? item : null;
	}

	public InvGameItem Replace(int slot, InvGameItem item) {
		InvGameItem previous = GetItem(slot);
		items[slot] = item;
		return previous;
	}
}

/// <summary>Shows the observed item's name on its label; a click swaps the item held by the pointer
/// with its own.</summary>
public abstract class UIItemSlot : MonoBehaviour {
	public static InvGameItem heldItem;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void Update() {
		InvGameItem item = observedItem;
		if (label != null) label.text = item == null ? "" : item.baseItem.name;
	}

	void OnClick() { heldItem = Replace(heldItem); }
}
