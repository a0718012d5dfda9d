/*
 * Luck draw kinds grouped by tens: Diam 0–2, Equip, Trump, Elf and Down 10–17, ElfFree 20, Impress
 * 30–32.
 */
namespace Com.Game.Module.LuckDraw
{
	public enum LuckDrawTypeEnum
	{
		DiamFree,
		DiamOnce,
		DiamTen,
		EquipFree = 10,
		EquipOnce,
		EquipTen,
		Trump,
		ElfOnce,
		ElfTen,
		DownOnce,
		DownTen,
		ElfFree = 20,
		ImpressFree = 30,
		ImpressOnce,
		ImpressTen
	}
}
