using UnityEngine;

/// <summary>
/// Helper script that gives the items to the player when he clicks something.
/// This script is just a placeholder, and will probably not be used in your project.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// IDs are resolved through InvDatabase.FindByID at Start.
	/// </summary>
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Equip some of the items that should have been created in the editor
			InvEquipment inv = GetComponent<InvEquipment>();

			// InvEquipment is added if the object lacks one.
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

			int highestQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// The integer Random.Range excludes its max, so quality falls in 0 to 11.
					item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, highestQuality);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					inv.Equip(item);
				}
				else
				{
					// Unknown IDs are logged and skipped, and the remaining IDs are still
					// equipped.
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}

		// We no longer need this
		Destroy(this);
	}
}
