/// <summary>
/// Trump group kinds numbered 1 to 9 in declared order, First through ZiFuAttack.
/// </summary>
public enum TRUMP_GROUP_TYPE
{
	First = 1,
	Second,
	Temp,
	NORMAL,
	FENG_YUN_BANG,
	DOU_ZHAN_FA_CHANG,
	DianFengDuiJue,
	ZiFuDefense,
	ZiFuAttack
}
