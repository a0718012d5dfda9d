using UnityEngine;

/// <summary>
/// This script, as the name implies, connects inventory to a slot.
/// When the item icon slot is clicked, it can either un-equip the item (if it's currently equipped) or
/// bring up a selection list of items in the player's inventory that can be equipped in the selected slot.
/// This functionality is completely separate from your game logic, so feel free to rewrite it to suit your needs.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	/// <summary>
	/// Equipment slot this UI slot shows and swaps. With no equipment set, the slot observes
	/// nothing.
	/// </summary>
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Item that should be observed. Should be overwritten by derived classes.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the observed item with the specified value.
	/// </summary>

	protected override InvGameItem Replace(InvGameItem item)
	{
		// Without equipment, the given item is handed straight back, so nothing is stored and the
		// caller keeps it.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
