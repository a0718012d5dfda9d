/*
 * Void delegate taking one ItemContainer, for alchemy equip notifications.
 */
namespace Com.Game.Module.Role.Equip
{
	public delegate void AlchemyEquipNotification(ItemContainer itemContainer);
}
