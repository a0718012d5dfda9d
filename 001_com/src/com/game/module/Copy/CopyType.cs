/*
 * Byte copy kinds; Story is another name for Common 0, and ELITE for Elite 1.
 */
namespace Com.Game.Module.Copy
{
	public enum CopyType : byte
	{
		Common,
		Elite,
		Hard,
		VIP,
		TEAM,
		Story = Common,
		ELITE = Elite
	}
}
