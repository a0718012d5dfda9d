using UnityEngine;

/// <summary>
/// Attach to a button to generate and equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is drawn from.
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int qualityCount = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];
		// The item's ID is its position in that list.
		InvGameItem item = new InvGameItem(index, bi);
		// One of 12 qualities, 0 to 11.
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		equipment.Equip(item);
	}
}
