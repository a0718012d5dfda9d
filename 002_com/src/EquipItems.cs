/*
 * Runs once in Start: each ID in itemIDs is looked up in InvDatabase and built into an item with a
 * random quality out of 12 values and a level within the item's range. The item is then equipped
 * on this object's InvEquipment, which is added if absent.
 */
using UnityEngine;

/// <summary>
/// This utility script is able to find equipment items based on their IDs.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int val = itemIDs[i];

				InvBaseItem bi = InvDatabase.FindByID(val);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(val, bi);
					item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, qualityCount);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + val);
			}
		}
		// The component removes itself even when itemIDs is null or empty, so this setup happens
		// only once.
		Destroy(this);
	}
}
