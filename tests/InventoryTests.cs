/*
 * Covers the inventory scripts against a database of a sword with id 1, for the weapon slot at
 * item levels 5 to 10, and a shield with id 2. Items are equipped at start, equipped at random on
 * click, swapped between equipment or storage slots and the held item, and attached as child
 * models. UIItemSlot.heldItem is static and shared, so the tests that set it leave it null at the
 * end.
 */
using UnityEngine;
using Xunit;

/// <summary>The inventory example scripts.</summary>
public class InventoryTests {
	static InvDatabase Database() {
		InvDatabase db = new GameObject("Items").AddComponent<InvDatabase>();
		db.items.Add(new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 10 });
		db.items.Add(new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield });
		return db;
	}

	[Fact]
	public void EquipItemsEquipsKnownIdsSkipsUnknownOnesAndLeaves() {
		Host.Fresh();
		Database();
		EquipItems equip = new GameObject("Player").AddComponent<EquipItems>();
		// Id 99 is not in the database, so only the sword is equipped and the shield slot stays
		// empty.
		equip.itemIDs = new[] { 1, 99 };
		Engine.Step(0.02f);
		InvEquipment equipment = equip.GetComponent<InvEquipment>();
		Assert.NotNull(equipment);
		InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Sword", sword.baseItem.name);
		// The generated sword's item level must stay within the base item's range of 5 to 10.
		Assert.InRange((int)sword.quality, 0, 11);
		Assert.InRange(sword.itemLevel, 5, 10);
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Shield));
		// After equipping, EquipItems removes itself from the object.
		Assert.Null(equipment.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsFromTheFirstDatabaseOnClick() {
		Host.Fresh();
		Database();
		EquipRandomItem random = new GameObject("Chest").AddComponent<EquipRandomItem>();
		// A click with no equipment assigned must do nothing, and it must not throw.
		Host.Click(random);
		random.equipment = new GameObject("Player").AddComponent<InvEquipment>();
		Host.Click(random);
		Assert.True(random.equipment.GetItem(InvBaseItem.Slot.Weapon) != null || random.equipment.GetItem(InvBaseItem.Slot.Shield) != null);
	}

	[Fact]
	public void EquipmentSlotShowsItsItemAndSwapsWithThePointer() {
		Host.Fresh();
		InvDatabase db = Database();
		UIEquipmentSlot slot = new GameObject("Weapon Slot").AddComponent<UIEquipmentSlot>();
		slot.label = slot.gameObject.AddComponent<UILabel>();
		slot.slot = InvBaseItem.Slot.Weapon;
		var offered = new InvGameItem(1, db.items[0]);
		UIItemSlot.heldItem = offered;
		// With no equipment set the click has nothing to swap with, so the offered item stays
		// held.
		Host.Click(slot);
		Assert.Same(offered, UIItemSlot.heldItem);

		slot.equipment = new GameObject("Player").AddComponent<InvEquipment>();
		InvGameItem old = new InvGameItem(1, db.items[0]);
		slot.equipment.Equip(old);
		// This step lets the slot refresh its label from the newly equipped item.
		Engine.Step(0.02f);
		Assert.Equal("Sword", slot.label.text);
		// The click swaps the held item with the equipped one: the offered sword goes on, and the
		// old one is held.
		Host.Click(slot);
		Assert.Same(offered, slot.equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Same(old, UIItemSlot.heldItem);
		// Clears the static held item so that it does not carry over into other tests.
		UIItemSlot.heldItem = null;
	}

	[Fact]
	public void StorageSlotSwapsWithItsStorageIndex() {
		Host.Fresh();
		InvDatabase db = Database();
		UIStorageSlot slot = new GameObject("Bag Slot").AddComponent<UIStorageSlot>();
		slot.storage = new GameObject("Bag").AddComponent<UIItemStorage>();
		slot.slot = 3;
		var shield = new InvGameItem(2, db.items[1]);
		UIItemSlot.heldItem = shield;
		// Slot 3 of the empty storage takes the held shield and gives back nothing, so the hand
		// ends empty.
		Host.Click(slot);
		Assert.Same(shield, slot.storage.GetItem(3));
		Assert.Null(UIItemSlot.heldItem);
	}

	[Fact]
	public void AttachmentPointKeepsOneChildOfThePrefab() {
		Host.Fresh();
		InvAttachmentPoint point = new GameObject("Hand").AddComponent<InvAttachmentPoint>();
		point.transform.position = new Vector3(1, 2, 3);
		GameObject prefab = Engine.Prefab(new GameObject("Sword Model"));
		prefab.transform.localScale = new Vector3(2, 2, 2);
		// The child sits at the point's origin, so its world position is (1, 2, 3), and its local
		// scale is one although the prefab's scale is 2.
		GameObject child = point.Attach(prefab);
		Assert.Same(point.transform, child.transform.parent);
		Assert.Equal(Vector3.zero, child.transform.localPosition);
		Assert.Equal(Vector3.one, child.transform.localScale);
		Assert.Equal(new Vector3(1, 2, 3), child.transform.position);
		// Attaching the same prefab again returns the existing child rather than creating a second
		// one.
		Assert.Same(child, point.Attach(prefab));
		// Attaching null returns null and destroys the current child, which leaves the point with
		// no children.
		Assert.True(point.Attach(null) == null);
		Assert.True(child == null);
		Assert.Equal(0, point.transform.childCount);
	}
}
