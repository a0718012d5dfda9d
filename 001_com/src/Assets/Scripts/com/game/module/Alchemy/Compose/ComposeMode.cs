/*
 * Stores the id from the last compose reply and notifies listeners with event 1, ON_COMPOSE.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
	internal class ComposeMode : BaseMode<ComposeMode>
	{
		public const int ON_COMPOSE = 1;

		public uint m_NewEquipID;

		public void OnCompse(uint id)
		{
			this.m_NewEquipID = id;
			base.DataUpdateWithParam(1, null);
		}
	}
}
