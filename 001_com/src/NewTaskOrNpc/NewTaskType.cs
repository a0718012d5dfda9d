/*
 * New task kinds: NPCTask is 1, so NPCFUNCTION is 2.
 */
namespace NewTaskOrNpc
{
	public enum NewTaskType
	{
		NPCTask = 1,
		NPCFUNCTION
	}
}
