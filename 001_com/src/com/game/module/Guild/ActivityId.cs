/*
 * Guild activity ids: ID_WEEK_BENEFIT 1 to ID_ANIMAL 14, no member at 15, then ID_SLAY 16 to
 * ID_TREASURE 19.
 */
namespace Com.Game.Module.Guild
{
	public enum ActivityId
	{
		ID_WEEK_BENEFIT = 1,
		ID_GIFT_BOX,
		ID_SALARY,
		ID_SKILL,
		ID_DEPOT,
		ID_QIFU,
		ID_LUCK_DICE,
		ID_TASK,
		ID_COPY,
		ID_BATTLE,
		ID_ROBBER,
		ID_STAR_MAZE,
		ID_MTASK,
		ID_ANIMAL,
		ID_SLAY = 16,
		ID_YAN_XI,
		ID_XINGZHEN,
		ID_TREASURE
	}
}
