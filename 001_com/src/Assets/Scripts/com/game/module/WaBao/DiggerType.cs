/*
 * Internal byte digger kinds, numbered 1 to 6 in declared order.
 */
namespace Assets.Scripts.com.game.module.WaBao
{
	internal enum DiggerType : byte
	{
		Item = 1,
		BossMin,
		BossMax,
		GoldTree,
		box,
		MysticalFB
	}
}
