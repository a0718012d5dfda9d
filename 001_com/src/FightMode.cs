/// <summary>
/// Fight modes with implicit values, NORMAL 0 through SERV_GUILD 8.
/// </summary>
public enum FightMode
{
	NORMAL,
	PEACE,
	ALL,
	GUILD,
	CAMP,
	REDNAME,
	CAMP_GROUP,
	SERV,
	SERV_GUILD
}
