/*
 * Byte popup rules with implicit values: A_AutoRule 0, B_ManualRule 1.
 */
namespace Com.Game.Module.Tips
{
	public enum PopupRule : byte
	{
		A_AutoRule,
		B_ManualRule
	}
}
