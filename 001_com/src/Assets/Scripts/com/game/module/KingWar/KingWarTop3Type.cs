namespace Assets.Scripts.com.game.module.KingWar
{
	/// <summary>
	/// rank is 0, finals is 1, cheer is 2.
	/// </summary>
	public enum KingWarTop3Type
	{
		rank,
		finals,
		cheer
	}
}
