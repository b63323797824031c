using UnityEngine;

/// <summary>
/// Helper script that lets you equip a random item by clicking on the collider.
/// This script is just a placeholder, and will probably not be used in your project.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Draws only from the first database. With no equipment or an empty list, the click does
	/// nothing.
	/// </summary>
	void OnClick ()
	{
		if (equipment == null) return;

		// Select a random item from the list
		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		int highestQuality = 12;
		// The max is exclusive, so the index always falls inside the list.
		int itemIndex = Random.Range(0, list.Count);
		InvBaseItem baseItem = list[itemIndex];

		// Clone the original
		InvGameItem item = new InvGameItem(itemIndex, baseItem);

		// Make it nicer
		item.quality = (InvGameItem.Quality)Random.Range(0, highestQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip it
		equipment.Equip(item);
	}
}
