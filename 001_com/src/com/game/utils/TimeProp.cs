/*
 * Four public int fields, Days, Hours, Minutes and Seconds, with no logic or range checks.
 */
namespace com.game.utils
{
	public class TimeProp
	{
		public int Days;

		public int Hours;

		public int Minutes;

		public int Seconds;
	}
}
