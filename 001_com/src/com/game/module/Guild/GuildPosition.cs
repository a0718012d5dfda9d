/*
 * Guild positions numbered 1 to 5, President down to Trainee.
 */
namespace Com.Game.Module.Guild
{
	public enum GuildPosition
	{
		President = 1,
		VicePresident,
		EliteMember,
		NormalMember,
		Trainee
	}
}
